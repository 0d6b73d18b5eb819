/*
 * Tests the helper scene scripts directly: an IK handle with its own curves, a proxy that selects
 * the Head, objects that turn to face targets, a path line and joint label, the behind test, the
 * linear key button and the camera zoom limits. Near compares vectors within a thousandth of a
 * unit. Faces checks that one object's forward axis points at another's position.
 */
using UnityEngine;
using Xunit;

public class ScriptTests : Drive
{
	static void Near(Vector3 a, Vector3 b) { Assert.True(Vector3.Distance(a, b) < 1e-3f, a + " != " + b); }
	static void Faces(string a, string b) { Transform t = Obj(a).transform; Near(t.forward, (Obj(b).transform.position - t.position).normalized); }

	[Fact]
	public void IKHandleDragsInModeZeroAndFollowsItsCurves()
	{
		Transform h = Obj("IKHandle").transform;
		var p = At("IKHandle");
		Run($"drag {p.x:0} {p.y:0} {p.x + 20:0} {p.y:0}");
		Near(h.position, new Vector3(0.6f, 0.5f, 0.5f));
		p = At("IKHandle");
		// After the space key the same drag leaves the handle where it was, so dragging works only
		// in the first mode.
		Run("key space", $"drag {p.x:0} {p.y:0} {p.x + 20:0} {p.y:0}");
		Near(h.position, new Vector3(0.6f, 0.5f, 0.5f));
		IKHandleScript s = h.GetComponent<IKHandleScript>();
		s.SetKey(1);
		s.Animate(0);
		// After keying at time 1, animating at time 0 reads x 0 from the curve, so the handle's
		// position now comes from its curves and not from the drag.
		Near(h.position, new Vector3(0, 0.5f, 0.5f));
		s.UpdateForScrubbing(1);
		s.ResetPositions();
		Near(h.position, new Vector3(0.6f, 0.5f, 0.5f));
		h.position = new Vector3(0, 0.5f, 1);
		s.SetKey(1);
		s.Animate(1);
		Near(h.position, new Vector3(0, 0.5f, 1));
	}

	[Fact]
	public void ProxyTapSelectsHeadAndDragTurnsIt()
	{
		var p = At("Proxy");
		Run($"tap {p.x:0} {p.y:0}", "frames");
		Assert.Contains("Selected Object= Head", Shown);
		Run("drag 400 300 450 300");
		// A 50 px drag turns the proxy 50 degrees about x, one degree per pixel.
		Assert.Equal(50, Obj("Proxy").transform.eulerAngles.x, 2);
	}

	[Fact]
	public void LookersFaceTheirTargetsEveryFrame()
	{
		Obj("Turner").active = false;
		Run("click select_icon", "drag 400 500 450 500 5 3");
		Assert.Equal(0.5f, Obj("CamTarget").transform.position.x, 3);
		Faces("Looker", "CamTarget");
		Obj("Turner").active = true;
		Obj("Head").transform.position = new Vector3(1, 2, 0);
		Run("frames");
		Faces("Looker", "Turner");
		Faces("Follower", "Head");
		Assert.Equal(45, Obj("Tilted").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void PathLineAndLabelFollowTheirTargets()
	{
		Obj("EndTarget").transform.position = new Vector3(0, 1, 0);
		Run("click select_icon", "drag 300 500 400 500");
		Near(Obj("EndBone").transform.position, new Vector3(0, 1, 0));
		Near(Obj("StartBone").transform.position, new Vector3(3, 0, 0));
		Near(Obj("PathLine").transform.position, new Vector3(3, -1, 0));
		GameObject l = Obj("JointLabel");
		PathballTextScript s = l.GetComponent<PathballTextScript>();
		// The label sits at the viewport point one unit above its target. After SetTarget it
		// follows the new target, and showlabel false hides the text while SetText still sets it.
		Near(l.transform.position, Camera.main.WorldToViewportPoint(Obj("Head").transform.position + Vector3.up));
		Assert.True(l.guiText.enabled);
		s.showlabel = false;
		s.SetText("hi");
		s.SetTarget(Obj("Proxy").transform);
		Run("frames");
		Assert.False(l.guiText.enabled);
		Assert.Equal("hi", l.guiText.text);
		Near(l.transform.position, Camera.main.WorldToViewportPoint(new Vector3(2, 2, 0)));
	}

	[Fact]
	public void BehindLabelAndLinearKeyButton()
	{
		Assert.Contains("BEHIND=False", Shown);
		Run("click select_icon", "drag 200 500 700 500", "drag 200 500 700 500");
		// Two 500 px orbits swing the camera around until the behind check turns true.
		Assert.Contains("BEHIND=True", Shown);
		AnimationCurve c = Obj("CurveTest").GetComponent<LinearKeyTest>().xcurve;
		Keyframe k = c[1];
		k.inTangent = 2;
		c.MoveKey(1, k);
		k = c[2];
		k.inTangent = 5;
		c.MoveKey(2, k);
		Run("tap 450 415");
		Assert.Equal(2, c[1].inTangent);
		Assert.Equal(0, c[2].inTangent);
	}

	[Fact]
	public void PinchZoomStaysWithin5And100()
	{
		TouchOrbit o = Camera.main.GetComponent<TouchOrbit>();
		Run("click select_icon");
		for (int i = 0; i < 3; i++) Run("pinch 400 500 100 700");
		// Three pinches in each direction are more than enough to reach each bound, so the checks
		// show clamping rather than the size of one step.
		Assert.Equal(100, o.distance);
		Assert.Equal(100, Vector3.Distance(Camera.main.transform.position, Obj("CamTarget").transform.position), 3);
		for (int i = 0; i < 3; i++) Run("pinch 400 500 700 100");
		Assert.Equal(5, o.distance);
		Assert.Equal(5, Vector3.Distance(Camera.main.transform.position, Obj("CamTarget").transform.position), 3);
	}
}
