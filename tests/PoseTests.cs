/*
 * Checks how taps select joints and how drags pose joints, move the camera and copy poses, all
 * through the scripted input runner. The drag command takes start and end points. Optional
 * trailing numbers change what the drag drives: 5 2 reaches the z channels, 5 3 pans the camera
 * target, and 1 3 toggles between translate and rotate. Poses are read back from joint curves and
 * transforms with a two-place tolerance.
 */
using UnityEngine;
using Xunit;

public class PoseTests : Drive
{
	static void Near(float want, float got) { Assert.Equal(want, got, 2); }

	[Fact]
	public void TapSelectsJointAndProxy()
	{
		Run("tap 384 423", "frames");
		Assert.Contains("Selected Object= Head", Shown);
		Assert.Equal(Obj("Head").transform.position, Obj("SelectIndicator").transform.position);
		Run("tap 464 494", "frames");
		Assert.Contains("Selected Object= HandIK_L", Shown);
		Run("click translate_btn", "frames 2");
		Assert.Contains("Selected Object= Arm", Shown);
	}

	[Fact]
	public void DragPosesNormalJointAndReplacesKey()
	{
		JointScript j = Joint("Spine");
		Run("tap 384 468", "drag 600 300 640 300");
		Near(40, j.xrotcurve[0].value);
		Run("drag 600 300 640 300 5 2");
		// A second drag at the same frame replaces the existing key rather than adding another.
		Assert.Equal(1, j.xrotcurve.length);
		Near(40, j.zrotcurve[0].value);
		Near(40, j.transform.eulerAngles.x);
	}

	[Fact]
	public void DragPosesIKJoint()
	{
		JointScript j = Joint("MainMover");
		Run("drag 600 300 640 260", "drag 600 300 640 300 5 2");
		Near(0.4f, j.ztranscurve[0].value);
		Run("click translate_btn", "drag 600 300 640 300");
		Vector3 p = j.transform.position;
		Near(0.4f, p.x); Near(1.4f, p.y); Near(0.4f, p.z);
		Near(0.4f, j.xtranscurve[0].value);
		Near(1.4f, j.ytranscurve[0].value);
		Near(40, j.xrotcurve[0].value);
		// rotate mode on a joint that can't rotate: no turn, and its key stays
		JointScript f = Joint("FootIK_R");
		var at = At("FootIK_R");
		Run($"tap {at.x:0} {at.y:0}", "drag 600 300 640 300", "drag 600 300 640 300 5 2");
		Assert.Equal("FootIK_R", Gui.selectedjoint);
		Assert.Equal(0, f.transform.eulerAngles.z);
		Assert.Equal(1, f.xtranscurve.length);
	}

	[Fact]
	public void TranslateRotateSwitch()
	{
		Run("click translate_btn", "frames");
		Assert.Contains("rotate_btn", Shown);
		Run("drag 600 300 600 300 1 3", "frames");
		Assert.Contains("translate_btn", Shown);
	}

	[Fact]
	public void CameraOrbitZoomPanAndViews()
	{
		Transform cam = Obj("Main Camera").transform, target = Obj("CamTarget").transform;
		Run("click select_icon", "frames");
		Assert.Contains("camera_icon", Shown);
		Run("drag 600 300 640 300");
		// A 40 px orbit turns the camera by 8 degrees around a target 10 units away, so its x
		// becomes -10 sin 8°, about -1.39.
		Near(-10 * (float)System.Math.Sin(8 * System.Math.PI / 180), cam.position.x);
		Run("drag 600 300 640 300 5 3");
		Near(0.4f, target.position.x);
		Run("pinch 500 300 100 300");
		// The pinch sets the camera-to-target distance, first to 30 and then down to 5, which
		// ScriptTests checks as the lower zoom bound.
		Near(30, Vector3.Distance(cam.position, target.position));
		Run("pinch 450 300 500 0");
		Near(5, Vector3.Distance(cam.position, target.position));
		Run("click Top");
		Assert.Equal(new Vector3(0, 10, -1), cam.position);
		Run("click Right", "frames");
		Assert.Equal(new Vector3(10, 1, 0), cam.position);
		Near(1, Vector3.Dot(cam.forward, (target.position - cam.position).normalized));
	}

	[Fact]
	public void CopyPasteAndUndo()
	{
		JointScript j = Joint("Spine");
		Run("tap 384 468", "drag 600 300 640 300", "click Copy Pose", "drag 600 300 640 300", "tap 70 1000");
		Near(80, j.transform.eulerAngles.x);
		Run("click Paste Pose");
		Near(40, j.transform.eulerAngles.x);
		// Pasting at frame 10 keys the copied 40 degrees there and also keys Head, so Undo has to
		// remove both keys.
		Near(40, j.xrotcurve.Evaluate(0.4f));
		Assert.Equal(2, Joint("Head").xrotcurve.length);
		Run("click UNDO");
		Near(0, j.transform.eulerAngles.x);
		Assert.Equal(1, j.xrotcurve.length);
		Assert.Equal(1, Joint("Head").xrotcurve.length);
	}
}
