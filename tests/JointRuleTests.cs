/*
 * Checks JointScript's keyframe rules on the scene that Drive builds: SetKey stores a joint's turn
 * and position in its own curves and in remapped Blender and Maya curves, and MoveKey and
 * DeleteKey shift or drop a key across all of them. Keys reads each curve's value at one time, so
 * many curves can be compared in one assertion.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class JointRuleTests : Drive
{
	// Value of the key at time t on each curve, rounded; NaN where there is none.
	static float[] Keys(float t, params AnimationCurve[] cs) { return cs.Select(c => c.keys.Where(k => k.time == t).Select(k => (float)Math.Round(k.value, 3)).DefaultIfEmpty(float.NaN).First()).ToArray(); }

	[Fact]
	public void SetKeyStoresTurnsFromStartAndRemapsExportCurves()
	{
		JointScript h = Joint("Head"), m = Joint("MainMover");
		h.transform.rotation = Quaternion.Euler(10, 20, -30);
		h.SetKey(0.4f);
		// Euler(10, 20, -30) is kept as 10, 20, -30, not wrapped into 0 to 360; the Blender curves
		// negate y, and the Maya curves hold y, -z, x.
		Assert.Equal(new[] { 10f, 20, -30, 10, -20, -30, 20, 30, 10 }, Keys(0.4f, h.xrotcurve, h.yrotcurve, h.zrotcurve,
			h.blenderEulerX, h.blenderEulerY, h.blenderEulerZ, h.mayaRotX, h.mayaRotY, h.mayaRotZ));
		Assert.Equal(1, h.xtranscurve.length);
		h.transform.rotation = Quaternion.Euler(5, 0, 0);
		h.SetKey(0.4f);
		// A second key at the same time replaces the first, so both curves now read 5.
		Assert.Equal(new[] { 5f, 5 }, Keys(0.4f, h.xrotcurve, h.blenderEulerX));
		Obj("Cartoon Guy").transform.position = new Vector3(1, 0, 0);
		m.transform.position = new Vector3(1.5f, 1.25f, -0.5f);
		m.SetKey(0.4f);
		Assert.Equal(new[] { 1.5f, 1.25f, -0.5f, 1.5f, 0.25f, -0.5f, 0.5f, 1.25f, -0.5f }, Keys(0.4f, m.xtranscurve, m.ytranscurve, m.ztranscurve,
			m.blenderTransX, m.blenderTransY, m.blenderTransZ, m.mayaTransX, m.mayaTransY, m.mayaTransZ));
	}

	[Fact]
	public void MoveKeyAndDeleteKeyAcrossCurves()
	{
		JointScript m = Joint("MainMover");
		m.transform.position = new Vector3(0.5f, 1.5f, 0.25f);
		m.transform.rotation = Quaternion.Euler(10, 20, 30);
		m.SetKey(0.4f);
		AnimationCurve[] copied = { m.xtranscurve, m.ytranscurve, m.ztranscurve, m.xrotcurve, m.yrotcurve, m.zrotcurve, m.blenderEulerX, m.blenderEulerY,
			m.blenderEulerZ, m.mayaRotX, m.mayaRotY, m.mayaRotZ, m.blenderTransX, m.blenderTransY, m.blenderTransZ };
		float[] keyed = Keys(0.4f, copied);
		m.MoveKey(0.4f, 0.8f);
		Assert.Equal(keyed, Keys(0.8f, copied));
		// NaN from Keys means no key is left at 0.4 on any copied curve.
		Assert.All(Keys(0.4f, copied), v => Assert.True(float.IsNaN(v)));
		Assert.All(new[] { m.scalexcurve, m.mayaTransX, m.mayaTransY, m.mayaTransZ }, c => Assert.Equal(1, c.length));
		m.MoveKey(0.8f, 0.8f);
		Assert.Equal(keyed, Keys(0.8f, copied));
		m.MoveKey(0.8f, 0);
		Assert.Equal(keyed, Keys(0, copied));
		m.DeleteKey(0.8f);
		Assert.All(copied, c => Assert.Equal(1, c.length));
	}
}
