/*
 * Checks the first screen after start: the joint names logged at startup, the default MainMover
 * selection, the welcome panel that stays until Done, the main menu's tutorial pages, credits and
 * exit, and the minimal UI with its tabs.
 */
using System.Linq;
using Xunit;

public class StartTests : Drive
{
	[Fact]
	public void StartLogsJointsAndDrawsThePanel()
	{
		Assert.Contains("MainMover\nSpine\nHead\nArm\nHandIK_L", Log.Replace("\r", ""));
		Assert.Contains("Selected Object= MainMover", Shown);
		Assert.Contains("Main Menu", Shown);
		Assert.Contains("100", Shown);
		Assert.Contains("framepic", Shown);
	}

	[Fact]
	public void WelcomePanelUntilDone()
	{
		Run("click Show Tutorial", "frames");
		Assert.Contains("Go to Tutorial Website", Shown);
		Assert.DoesNotContain("Show Tutorial", Shown);
		// A new Player over the same prefs acts as the next launch: Show Tutorial hides the panel
		// only for this run, while Done is remembered.
		Player = new Player(Prefs);
		Assert.Contains("Show Tutorial", Shown);
		Run("click Done", "frames");
		Assert.DoesNotContain("Show Tutorial", Shown);
		Player = new Player(Prefs);
		Assert.DoesNotContain("Show Tutorial", Shown);
	}

	[Fact]
	public void MainMenuTutorialCreditsExit()
	{
		Run("click Main Menu", "click Tutorial", "click Go to Tutorial Website", "frames");
		Assert.Contains("OpenURL http://animtool.example/Touchanimator.html", Log);
		string[] pages = { "SELECTING AND MANIPULATING OBJECTS", "MOVING THE CAMERA", "USING THE TIMELINE", "UTILITIES" };
		foreach (string page in pages)
		{
			Run("click Next");
			Assert.Contains(page, Shown);
		}
		// Back from the last page returns to the third.
		Run("click Back");
		Assert.Contains(pages[2], Shown);
		Run("click Done");
		Assert.DoesNotContain(pages[2], Shown);
		Run("click Credits", "frames");
		Assert.Contains("CREDITS", Shown);
		Run("click Done", "frames");
		Assert.DoesNotContain("CREDITS", Shown);
		Assert.Contains("MAIN MENU", Shown);
		Run("click Exit", "frames");
		Assert.DoesNotContain("MAIN MENU", Shown);
	}

	[Fact]
	public void MinUiShowsOneTabPanel()
	{
		Run("click Min. UI", "frames");
		Assert.Contains("Max. UI", Shown);
		string[][] tabs = { new[] { "Cam", "Top" }, new[] { "Key", "Key All" }, new[] { "Pose", "Copy Pose" }, new[] { "Props", "Add Prop" }, new[] { "Audio", "Audio from URL" } };
		foreach (string[] tab in tabs)
		{
			Run("click " + tab[0], "frames");
			// Each tab's marker button stands for its panel, so in minimal UI only the clicked
			// tab's panel may be drawn.
			foreach (string[] other in tabs) Assert.Equal(other == tab, Shown.Contains(other[1]));
		}
		Run("click Max. UI", "frames");
		Assert.True(tabs.All(t => Shown.Contains(t[1])));
	}
}
