using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the player's scene with a PlayerPrefs file of the test's own and drives it with the
// player's commands; Log holds what was printed.
public class Drive : IDisposable
{
	public readonly string Prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;
	public Player Player;

	public Drive()
	{
		Console.SetOut(log);
		Player = new Player(Prefs);
	}

	public string Log { get { return log.ToString(); } }
	public GUIScript Gui { get { return (GUIScript)Camera.main.GetComponent("GUIScript"); } }

	public void Run(params string[] lines) { foreach (string line in lines) Player.Run(line); }

	// The text of every control drawn in the last frame.
	public string[] Shown { get { return GUI.drawn.Select(c => c.text).ToArray(); } }

	public static GameObject Obj(string name) { return GameObject.Find(name); }
	public static JointScript Joint(string name) { return Obj(name).GetComponent<JointScript>(); }

	// The top-left pixel point of an object, as `where` prints it.
	public static (float x, float y) At(string name)
	{
		Vector3 v = Camera.main.WorldToViewportPoint(Obj(name).transform.position);
		return (v.x * Screen.width, (1 - v.y) * Screen.height);
	}

	public static string Data(string file) { return new Uri(Path.Combine(AppContext.BaseDirectory, "data", file)).AbsoluteUri; }

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(Prefs);
	}
}
