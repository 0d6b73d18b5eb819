// The start: builds the scene, then reads touch commands one a line (from the file named on the
// command line, else standard input), runs the frames they ask for and prints what the GUI drew.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Player
{
	public Player(string prefsPath)
	{
		PlayerPrefs.path = prefsPath;
		Scene.Clear();
		SceneBuilder.Build();
		Frame();
	}

	public static void Main(string[] args)
	{
		int prefs = Array.IndexOf(args, "--prefs");
		Player player = new Player(prefs >= 0 ? args[prefs + 1] : "player.prefs");
		string file = args.Where((a, i) => a != "--prefs" && (i == 0 || args[i - 1] != "--prefs")).FirstOrDefault();
		TextReader input = file != null ? new StreamReader(file) : Console.In;
		for (string line = input.ReadLine(); line != null; line = input.ReadLine()) player.Run(line);
	}

	// Runs one frame with these touches down.
	public void Frame(params Touch[] touches)
	{
		Input.SetTouches(touches);
		Scene.RunFrame();
	}

	static Touch Finger(int id, Vector2 position, Vector2 delta, TouchPhase phase)
	{
		return new Touch { fingerId = id, position = new Vector2(position.x, Screen.height - position.y), deltaPosition = new Vector2(delta.x, -delta.y), phase = phase };
	}

	// Fingers start at from[i] and move to to[i] (top-left pixels) over steps frames, then lift;
	// one frame more with no touch shows what the gesture left.
	public void Move(Vector2[] from, Vector2[] to, int steps)
	{
		Frame(from.Select((p, i) => Finger(i, p, default(Vector2), TouchPhase.Began)).ToArray());
		for (int s = 1; s <= steps; s++)
			Frame(from.Select((p, i) => Finger(i, p + (to[i] - p) * ((float)s / steps), (to[i] - p) / steps, TouchPhase.Moved)).ToArray());
		Frame(to.Select((p, i) => Finger(i, p, default(Vector2), TouchPhase.Ended)).ToArray());
		Frame();
	}

	public void Tap(float x, float y) { Move(new[] { new Vector2(x, y) }, new[] { new Vector2(x, y) }, 0); }

	public void Run(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || w[0].StartsWith("#")) return;
		string rest = line.Trim().Substring(w[0].Length).Trim();
		Func<int, float> n = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "frames":
				for (int i = 0; i < (w.Length > 1 ? (int)n(1) : 1); i++) Frame();
				break;
			case "tap":
				Tap(n(1), n(2));
				break;
			case "click":
				// the engine gives a touch to the first button drawn under it: tap a point, nearest the
				// centre, that no button drawn before this control covers
				int at = GUI.drawn.FindIndex(c => c.text == rest);
				if (at < 0) { Console.WriteLine("no control " + rest); break; }
				Rect r = GUI.drawn[at].rect;
				Vector2[] free = Enumerable.Range(0, 441).Select(k => new Vector2(r.x + r.width * (k % 21 + 0.5f) / 21, r.y + r.height * (k / 21 + 0.5f) / 21))
					.Where(p => !GUI.drawn.Take(at).Any(c => c.kind == "Button" && c.rect.Contains(p)))
					.OrderBy(p => (p - new Vector2(r.x + r.width / 2, r.y + r.height / 2)).magnitude).ToArray();
				if (free.Length == 0) Console.WriteLine("no free point on " + rest);
				else Tap(free[0].x, free[0].y);
				break;
			case "drag":
				int fingers = w.Length > 6 ? (int)n(6) : 1;
				Vector2[] from = new Vector2[fingers], to = new Vector2[fingers];
				for (int i = 0; i < fingers; i++)
				{
					from[i] = new Vector2(n(1) + 40 * i, n(2));
					to[i] = new Vector2(n(3) + 40 * i, n(4));
				}
				Move(from, to, w.Length > 5 ? (int)n(5) : 5);
				break;
			case "pinch":
				Move(new[] { new Vector2(n(1) - n(3) / 2, n(2)), new Vector2(n(1) + n(3) / 2, n(2)) },
					new[] { new Vector2(n(1) - n(4) / 2, n(2)), new Vector2(n(1) + n(4) / 2, n(2)) }, w.Length > 5 ? (int)n(5) : 5);
				break;
			case "key":
				Input.SetKeyUp(KeyCode.Space);
				Frame();
				break;
			case "type":
				GUI.Type(rest);
				Frame();
				break;
			case "where":
				GameObject obj = GameObject.Find(rest);
				if (obj == null) { Console.WriteLine("no object " + rest); break; }
				Vector3 view = Camera.main.WorldToViewportPoint(obj.transform.position);
				Console.WriteLine(rest + " at " + obj.transform.position + " screen " + Mathf.Round(view.x * Screen.width) + " " + Mathf.Round((1 - view.y) * Screen.height));
				break;
			case "show":
				foreach (GUI.Control c in GUI.drawn) Console.WriteLine(c);
				break;
			default:
				Console.WriteLine("unknown command " + w[0]);
				break;
		}
	}
}
