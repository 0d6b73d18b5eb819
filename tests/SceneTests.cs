/*
 * Covers the scene-level menus: New with its append option, Quick Select, saving to and loading
 * from the Animdata prefs slot, Blender and Maya export text, silhouette mode and the
 * control-object toggle. At10 and Pose put a MainMover key at frame 10. Append taps the checkbox
 * in the New panel so a new character joins the scene instead of replacing it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests : Drive
{
	const string At10 = "tap 70 1000", Pose = "drag 384 512 434 462", Append = "tap 500 244";
	static string[] Chars() { return GameObject.FindGameObjectsWithTag("Character").Select(c => c.name).ToArray(); }

	[Fact]
	public void NewSpawnsNumberedCharactersClearingUnlessAppend()
	{
		Run("click Main Menu", "click New");
		Assert.Contains("Choose a character to animate", Shown);
		Run("click Dragon", "frames");
		// Without append the starting character is cleared, and the Dragon's name carries its
		// count, 1, after the clone name.
		Assert.Equal(new[] { "dragon(Clone)_Dragon1" }, Chars());
		Assert.Equal("Dragon1", Gui.charactername);
		string[] buttons = { "Cartoon Char.", "Human Figure", "Ball w Legs", "Dragon", "Artist's Model", "Paladin", "Talking Head" };
		string[] prefabs = { "amcharacter", "humanfigure", "ball_w_legs", "dragon", "artistsmodel", "paladin", "talkinghead" };
		Run("click Main Menu", "click New", Append);
		Assert.Contains("checkmark", Shown);
		foreach (string b in buttons) Run("click Main Menu", "click New", "click " + b);
		string[] names = Chars();
		Assert.Equal(8, names.Length);
		// With append on, each added character gets the count so far, so the seven new ones are
		// numbered 2 to 8 after the first Dragon.
		for (int i = 0; i < 7; i++) Assert.Matches("^" + prefabs[i] + @"\(Clone\)_\D+" + (i + 2) + "$", names[i + 1]);
		Run("click Main Menu", "click New", "click Cancel", "frames");
		Assert.Contains("MAIN MENU", Shown);
		Assert.DoesNotContain("Choose a character to animate", Shown);
	}

	[Fact]
	public void QuickSelectPicksJointsAndCharacters()
	{
		Run("click Quick Select");
		Assert.Contains("FootIK_R", Shown);
		Run("click Head", "frames");
		Assert.Contains("Selected Object= Head", Shown);
		Assert.DoesNotContain("Choose Character", Shown);
		Run("click Main Menu", "click New", Append, "click Paladin", "click Quick Select", "click Choose Character", "frames");
		Assert.Contains("Paladin1", Shown);
		Run("click Cartoon Guy", "frames");
		Assert.Equal("Cartoon Guy", Gui.charactername);
		Assert.Contains("Spine", Shown);
		Assert.DoesNotContain("Paladin1", Shown);
	}

	[Fact]
	public void SaveAndLoadTheAnimdataSlot()
	{
		Run(At10, Pose, "click Main Menu", "click Save");
		Assert.StartsWith("Cartoon Guy/MainMover_0 ", PlayerPrefs.GetString("Animdata"));
		// Delete All clears the keys first, so the single key left shows that opening the Load
		// panel alone applies nothing; only LOAD does.
		Run("click Exit", "click Delete All", "click Main Menu", "click Load");
		Assert.Equal(1, Joint("MainMover").xtranscurve.length);
		Assert.Contains("Data=" + PlayerPrefs.GetString("Animdata"), Shown);
		Run("click LOAD");
		Assert.Equal(0.5f, Joint("MainMover").xtranscurve.Evaluate(0.4f), 4);
		string[] known = { "Cartoon Character", "amcharacter", "Human Figure", "humanfigure", "Dragon", "dragon" };
		for (int i = 0; i < 6; i += 2)
		{
			// The array pairs each display name with its prefab name. A record starting with that
			// name plus a number spawns the prefab, and loading clears the scene, since one
			// character remains at the end.
			PlayerPrefs.SetString("Animdata", known[i] + (i + 1) + "/Head_0.4 10 20 30 ___/");
			Run("click DONE", "click Main Menu", "click Load", "click LOAD", "frames");
			Assert.Equal(known[i + 1] + "(Clone)", Chars().Last());
			Assert.Equal((known[i], 10f), (Gui.charactername, Joint("Head").xrotcurve.Evaluate(0.4f)));
		}
		Assert.Single(Chars());
	}

	[Fact]
	public void ExportWritesBlenderAndMayaText()
	{
		// a key at frame 15, whose time 15 * 0.04 falls just below 0.6
		Run("tap 108 1000", Pose, "click Main Menu", "click New", Append, "click Dragon", "click Main Menu", "click Export Animation");
		Assert.Equal(8, Gui.finalstring.Split('\n').Length - 1);
		Assert.StartsWith("MainMover tr 0 0.000 0.000 0.000 0.000 0.000 0.000\nSpine tr 0 ", Gui.finalstring);
		Run("click Choose Character", "frames", "click Cartoon Guy", "frames");
		// Once Cartoon Guy is chosen, the export follows that character, and its frame 15 key
		// shows position 0.5 0.5 with three decimals and signed zeros.
		Assert.StartsWith("MainMover tr 0 0.000 0.000 0.000 0.000 0.000 0.000 15 0.000 0.500 0.500 -0.000 0.000 -0.000\nSpine tr 0 0.000 ", Gui.finalstring);
		Assert.Contains(Gui.finalstring, Shown);
		Gui.exportplatform = "Maya";
		Run("click Done", "click Main Menu", "click Export Animation");
		Assert.Equal(16, Gui.finalstring.Split('\n').Length - 1);
		// Maya output has twice as many lines and writes the same key with different signs and
		// axis order.
		Assert.StartsWith("MainMover tr 0 -0.000 -0.000 -0.000 0.000 -0.000 0.000 15 -0.500 -0.500 -0.000 ", Gui.finalstring);
	}

	[Fact]
	public void SilhouetteAndShowControlObjects()
	{
		Renderer body = Obj("Body").renderer, hand = Obj("HandIK_L").renderer;
		Run("click Silhouette", "frames");
		Assert.Equal(Color.white, Camera.main.backgroundColor);
		Assert.All(body.materials, m => Assert.Equal("blackmat", m.name));
		Run("click Silhouette", "frames");
		Assert.Equal("skin", body.materials[0].name);
		Assert.Equal(Color.grey, Camera.main.backgroundColor);
		// The tap at 538 814 toggles the display of control objects such as the hand handle.
		Run("tap 538 814");
		Assert.True(hand.enabled);
		Assert.Contains("checkmark", Shown);
		Run("tap 538 814");
		Assert.False(hand.enabled);
	}
}
