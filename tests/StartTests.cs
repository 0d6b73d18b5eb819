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
}
