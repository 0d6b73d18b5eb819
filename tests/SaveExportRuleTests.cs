/*
 * Checks saving and loading, the text parser for animation records, number formatting and the
 * frame calculator's limits. All flattens the twelve curves of every joint (rotation, translation
 * and the blender channels) into one string of time:value pairs, so two scenes can be compared as
 * text.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SaveExportRuleTests : Drive
{
	static string K(AnimationCurve c) { return string.Join(" ", c.keys.Select(k => k.time + ":" + k.value)); }
	static string All()
	{
		return string.Join("\n", GameObject.FindGameObjectsWithTag("Joint").Select(g => g.GetComponent<JointScript>())
			.Select(j => j.jointname + string.Join("|", new[] { j.xrotcurve, j.yrotcurve, j.zrotcurve, j.xtranscurve, j.ytranscurve, j.ztranscurve,
				j.blenderEulerX, j.blenderEulerY, j.blenderEulerZ, j.blenderTransX, j.blenderTransY, j.blenderTransZ }.Select(K))));
	}

	[Fact]
	public void SaveThenLoadInTheNextRunRestoresEveryJoint()
	{
		Run("tap 70 1000", "drag 384 512 434 462", "click Key All", "click Main Menu", "click Save");
		string saved = All();
		// A new Player over the same prefs stands for a fresh run, so only what Save stored can
		// come back.
		Player = new Player(Prefs);
		Run("click Main Menu", "click Load", "click LOAD");
		Assert.Equal(saved, All());
	}

	[Fact]
	public void ParseReadsRecordsFieldsAndFourTokenKeys()
	{
		// Each record after a slash is a joint name followed by keys of four tokens, time then x y
		// z. Underscores split the keys into the rotation, translation, blender euler and blender
		// translation groups. Empty groups add nothing, and each curve keeps its frame 0 key.
		Gui.ParseAnimationData("Nobody/Head_0.4 10 20 30 0.8 -1.5 2 3 _0.4 7 8 9 _0.4 1 2 3_0.4 4 5 6/HandIK_L_0.2 5 5 5 ___/Spine_0.4 11 0 0___/");
		JointScript h = Joint("Head");
		Assert.Equal("0:0 0.4:10 0.8:-1.5", K(h.xrotcurve));
		Assert.Equal("0:0 0.4:20 0.8:2", K(h.yrotcurve));
		Assert.Equal("0:0 0.4:7", K(h.xtranscurve));
		Assert.Equal("0:0 0.4:3", K(h.blenderEulerZ));
		Assert.Equal("0:0 0.4:5", K(h.blenderTransY));
		Assert.Equal("0:0 0.2:5", K(Joint("HandIK_L").zrotcurve));
		Assert.Equal("0:0 0.4:11", K(Joint("Spine").xrotcurve));
		Assert.Equal("Cartoon Guy", GameObject.FindWithTag("Character").name);
	}

	[Fact]
	public void ShowNumberPadsToThreePlaces()
	{
		float[] n = { 2, 1.5f, 1.23456f, 12.0004f, -1.5f, -2, -1.23456f, -0.05f };
		Assert.Equal("2.000 1.500 1.235 12.000 -1.500 -2.000 -1.235 -0.050", string.Join(" ", n.Select(f => Gui.ShowNumber(f, 3))));
	}

	[Fact]
	public void CalculatorKeepsStartBelowMaxAndMaxAtLeastOne()
	{
		// digit pad: 0 1 at y 284 (x 236 306), 5 at 306 354
		Run("click 0", "tap 306 284", "tap 306 354", "tap 236 284", "click OK", "frames");
		// The digits 1 5 0 ask for start frame 150, which is cut to 99, one below max frames 100,
		// and the current frame moves with it.
		Assert.Equal((99, 99), (Gui.startframe, Gui.frame));
		// max frames 99 (9 at 306 424) stays above the start frame
		Run("click 100", "tap 306 424", "tap 306 424", "click OK", "frames");
		Assert.Equal(100, Gui.maxframes);
		Assert.Contains("framepic", Shown);
		Run("click 99", "tap 236 284", "click OK", "frames");
		Assert.Equal(0, Gui.startframe);
		Run("click 100", "tap 236 284", "click OK", "frames");
		Assert.Equal((1, 0), (Gui.maxframes, Gui.startframe));
		Assert.Contains("Main Menu", Shown);
	}
}
