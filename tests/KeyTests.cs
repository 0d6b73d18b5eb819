/*
 * Drives the keying and timeline controls through scripted taps, drags and clicks, then checks the
 * curves of the MainMover and Head joints. Key times are turned into whole frame numbers by
 * dividing by 0.04, so a key at 0.8 seconds reads as frame 20. With start frame 0, timeline taps
 * at x 70 and x 140 land on frames 10 and 20.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class KeyTests : Drive
{
	static void Near(float want, float got) { Assert.Equal(want, got, 3); }
	/// <summary>
	/// Rounding absorbs float error in the division: a time near 0.8 divided by 0.04 comes out near
	/// 20 and becomes exactly 20.
	/// </summary>
	static float[] Frames(AnimationCurve c) { return c.keys.Select(k => Mathf.Round(k.time / 0.04f)).ToArray(); }

	[Fact]
	public void KeyButtons()
	{
		JointScript m = Joint("MainMover"), h = Joint("Head");
		Run("tap 140 1000", "drag 600 300 640 300", "tap 70 1000", "click Key Selected");
		Assert.Equal(3, m.xtranscurve.length);
		// Frame 10 lies halfway between the frame 0 key at 0 and the 0.4 value dragged in at frame
		// 20, so the new key holds 0.2.
		Near(0.2f, m.xtranscurve[1].value);
		Assert.Equal(1, h.xrotcurve.length);
		Run("click Key All");
		Assert.Equal(2, h.xrotcurve.length);
		Run("click Linear");
		Keyframe k = m.xtranscurve[1];
		Assert.Equal((0f, 0f, 2), (k.inTangent, k.outTangent, k.tangentMode));
		Run("click Delete Selected");
		Assert.Equal(new[] { 0f, 20 }, Frames(m.xtranscurve));
		Assert.Equal(2, m.xrotcurve.length);
		Assert.Equal(2, h.xrotcurve.length);
		// Delete Selected only touched MainMover, so Head still has its frame 10 key from Key All;
		// Delete All removes it and leaves Head's frame 0 key.
		Run("click Delete All");
		Assert.Equal(1, h.xrotcurve.length);
	}

	[Fact]
	public void TimelineScrubMoveDeleteAndMarks()
	{
		JointScript m = Joint("MainMover");
		Run("tap 70 1000", "drag 600 300 640 300", "drag 0 1000 140 1000", "frames");
		Assert.Contains("20", Shown);
		Near(0.4f, m.transform.position.x);
		Run("drag 140 1000 0 1000", "frames");
		Near(0, m.transform.position.x);
		Assert.Contains(GUI.drawn, c => c.text == "selectedkeypic" && c.rect.x == 70);
		Run("click timeline_move_btn", "drag 70 1000 210 1000");
		Assert.Equal(new[] { 0f, 30 }, Frames(m.xtranscurve));
		Near(0.4f, m.xtranscurve[1].value);
		Run("click timeline_delete_btn", "tap 210 1000");
		Assert.Equal(1, m.xtranscurve.length);
		Assert.Equal(1, m.xrotcurve.length);
	}

	[Fact]
	public void TimelineMoveAndDeleteCountFromTheStartFrame()
	{
		JointScript m = Joint("MainMover");
		// start frame 10 (digits 1 0): 8 px a frame, x 84 is frame 20, x 164 frame 30
		Run("click 0", "tap 306 284", "tap 236 284", "click OK", "tap 84 1000", "drag 600 300 640 300");
		Assert.Equal(new[] { 0f, 20 }, Frames(m.xtranscurve));
		Run("click timeline_move_btn", "drag 84 1000 164 1000");
		Assert.Equal(new[] { 0f, 30 }, Frames(m.xtranscurve));
		Run("click timeline_delete_btn", "tap 164 1000");
		Assert.Equal(1, m.xtranscurve.length);
	}
}
