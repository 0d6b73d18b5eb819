/*
 * Tests playback and the frame controls: play and wrap, the calculator for current, start and max
 * frames, the dopesheet, path editing, the tangent and key-move calls, hidden rendering and small
 * public helpers. Frames are 0.04 seconds apart, so play time is always the frame times 0.04. X
 * reads a named object's world x, and MM fetches MainMover's joint on each use.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TimeTests : Drive
{
	// frame 10, then MainMover dragged 50 px right and up: a key at (0.5, 1.5, 0)
	const string At10 = "tap 70 1000", Pose = "drag 384 512 434 462";
	static float X(string n) { return Obj(n).transform.position.x; }
	JointScript MM { get { return Joint("MainMover"); } }

	[Fact]
	public void PlayPosesJointsFrameByFrameAndWraps()
	{
		// Tap 3 1000 goes back to frame 0, so after four played frames MainMover lies partway
		// between 0 and the 0.5 keyed at frame 10.
		Run(At10, Pose, "tap 3 1000", "click play_btn", "frames 4");
		Assert.InRange(X("MainMover"), 0.2f, 0.3f);
		Assert.Contains("pause_btn", Shown);
		Run("frames 95");
		Assert.Equal(100, Gui.frame);
		Assert.Equal(0.5f, X("MainMover"), 3);
		Run("frames");
		// One frame after the last frame, 100, play wraps to frame 0 and the pose returns to the
		// frame 0 key.
		Assert.Equal((0, 0f), (Gui.frame, X("MainMover")));
	}

	[Fact]
	public void CalculatorSetsFrameStartFrameAndMaxframes()
	{
		// digit pad: 0 1 2 3 at y 284, 4 5 6 7 at y 354, x 236 306 376 446
		Run("click /", "tap 376 284", "tap 306 354");
		Assert.Contains("Frame: 25", Shown);
		Run("click OK");
		Assert.Equal((25, 25 * .04f), (Gui.frame, Gui.playtime));
		// Setting start frame 10 with the digits 1 0 also moves the current frame from 25 to 10.
		// Max frames becomes 50, and the pointer then sits at x 0, the start of the timeline.
		Run("frames", "click 25", "tap 306 284", "tap 236 284", "click OK", "click 100", "tap 306 354", "tap 236 284", "click OK", "frames");
		Assert.Equal((10, 10, 50, 10 * .04f), (Gui.frame, Gui.startframe, Gui.maxframes, Gui.playtime));
		Assert.Contains("50", Shown);
		Assert.Equal(0, GUI.drawn.First(c => c.text == "pointer").rect.x);
		Run("click /", "tap 306 284", "click Cancel", "frames");
		Assert.DoesNotContain("OK", Shown);
		Assert.Equal(10, Gui.frame);
		Run("click /");
		Assert.Contains("Frame: 0", Shown);
	}

	static string Keys(string j) { return string.Join(" ", Joint(j).xrotcurve.keys.Select(k => k.time)); }

	[Fact]
	public void DopesheetSelectsMovesDeletesScrollsAndCloses()
	{
		// frame 10 is drawn at x 530, rows 30 px apart from y 50
		const string Sel = "drag 500 40 560 280";
		Run(At10, "click Key All", "tap 3 1000", "click Dopesheet", "click Select", Sel);
		// Rows at y 50, 80 and so on up to 260 fall inside the 40 to 280 box, so the eight rows
		// keyed by Key All at frame 10 are highlighted.
		Assert.Equal(8, Shown.Count(s => s == "keyframehilightedpic"));
		Run("click Deselect", "click Move", "drag 300 400 380 400", "click Delete", "frames");
		Assert.DoesNotContain("keyframehilightedpic", Shown);
		Assert.Equal("0 " + 10 * .04f, Keys("Spine"));
		Run("click Select", Sel, "click Move", "drag 300 400 380 400");
		// An 80 px move drag at 40 px a frame shifts the selection by two frames, from 10 to 12.
		Assert.Equal(12 * .04f, Joint("Head").xrotcurve[1].time);
		Assert.Equal(12 * .04f, MM.xtranscurve[1].time);
		Assert.Equal(8, GUI.drawn.Count(c => c.text == "selectedkeypic" && c.rect.x == 610));
		Run("click Done", At10, "click Key All", "click Dopesheet", "click Select", Sel, "click Delete");
		Assert.Equal(2, Joint("Spine").xrotcurve.length);
		Assert.DoesNotContain(.4f, Joint("Spine").xrotcurve.keys.Select(k => k.time));
		// scrolled by about 10 frames, frame 12 is drawn near x 210
		Run("tap 90 970", "click Select", "drag 190 40 230 280");
		Assert.Equal(8, Shown.Count(s => s == "keyframehilightedpic"));
		// This second scroll pushes frame 0's label far off screen to the left.
		Run("tap 389 970");
		Assert.True(GUI.drawn.First(c => c.text == "0").rect.x < -2000);
		Run("click Done", "frames");
		Assert.Contains("Main Menu", Shown);
	}

	[Fact]
	public void EditPathBallsFollowAndRewriteKeys()
	{
		// the key goes to (-0.5, 0.5, 0), drawn at 340 556
		Run(At10, "drag 384 512 334 562", "tap 3 1000", "click Edit Path", "frames");
		LineRenderer line = Obj("PathDrawer").GetComponent<LineRenderer>();
		Assert.Equal(-0.5f, X("pathball(Clone)"), 3);
		Assert.Equal(-0.5f, X("Keytick"), 3);
		Assert.Equal(0.1f, line.startWidth);
		Run("drag 340 556 390 556");
		// Dragging the path ball 50 px right brings the frame 10 key from -0.5 back to 0, and the
		// key tick and line point 10 follow it.
		Assert.Equal(0f, MM.xtranscurve.Evaluate(0.4f), 3);
		Assert.Equal(0f, X("Keytick"), 3);
		Assert.Equal(0f, line.GetPosition(10).x, 3);
		Run("click Edit Path", "frames");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Pathball"));
		Assert.Null(Obj("Keytick"));
		Assert.Equal(0f, line.startWidth);
		Run("click Edit Path");
		Assert.Equal(0.1f, line.startWidth);
	}

	[Fact]
	public void SetTangentsEndMoveKeyAndDrawEditPathUI()
	{
		Run(At10, "click Key All");
		Gui.intangent = 1;
		Gui.outtangent = 2;
		Gui.SetTangents();
		Keyframe k = MM.xtranscurve[1];
		Assert.Equal((1f, 2f), (k.inTangent, k.outTangent));
		Gui.movekeyStartTime = Gui.playtime;
		Gui.movekeyEndTime = 0.8f;
		Gui.touchmode = "orbit";
		Gui.EndMoveKey();
		Assert.Equal("0 0.8", Keys("Head"));
		Assert.Equal("normal", Gui.touchmode);
		Gui.DrawEditPathUI();
		Gui.DrawEditPathUI();
		Run("frames");
		Assert.Single(GameObject.FindGameObjectsWithTag("Pathball"));
	}

	[Fact]
	public void StartRenderPlaysHiddenAndRestoresAtTheWrap()
	{
		// The control objects are shown first, so the test can see StartRender hide them and bring
		// them back when play wraps.
		Run("tap 538 814");
		Gui.StartRender();
		Run("frames");
		Assert.DoesNotContain("Main Menu", Shown);
		Assert.False(Obj("HandIK_L").renderer.enabled);
		Assert.Equal("Playing", Gui.playmode);
		Run("frames 110");
		Assert.Contains("Main Menu", Shown);
		Assert.True(Obj("HandIK_L").renderer.enabled);
		Assert.Equal("Normal", Gui.playmode);
	}

	[Fact]
	public void SmallPublicCalls()
	{
		Assert.Equal("IK", Gui.GetSelectedJointType());
		Gui.selectedjoint = "Head";
		Assert.Equal("Normal", Gui.GetSelectedJointType());
		Gui.charactername = "";
		Gui.SelectCharacterNamed("Cartoon Guy");
		Assert.True(Obj("Cartoon Guy").GetComponent<CharacterScript>().selected);
		Assert.Equal("Cartoon Guy", Gui.charactername);
		Assert.False(Gui.GetCameraAngleToCharacter());
		Camera.main.transform.position = new Vector3(0, 1, 10);
		Assert.True(Gui.GetCameraAngleToCharacter());
		string d = Application.dataPath;
		// The path drops the last two parts, App.app/Data, and appends Documents.
		Application.dataPath = "/var/mobile/Applications/ID/App.app/Data";
		Assert.Equal("/var/mobile/Applications/ID/Documents", Gui.GetiPhoneDocumentsPath());
		Application.dataPath = d;
		Assert.Equal("a b", Gui.StripWhiteSpace(" \ta b \n"));
	}
}
