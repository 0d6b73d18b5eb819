// Engine stand-in (media, web and storage): textures, materials, meshes, audio state, player prefs, downloads; the engine is not on this machine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using StbImageSharp;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width, height;
	}

	public class Texture2D : Texture
	{
		public byte[] pixels = new byte[0];

		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new byte[width * height * 4]; }
	}

	public class Material : Object
	{
		public Texture mainTexture;

		public Material() { }
		public Material(string name) { this.name = name; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Vector2[] uv = new Vector2[0];
		public Vector3[] normals = new Vector3[0];
		public Bounds bounds;

		public void RecalculateBounds()
		{
			if (vertices == null || vertices.Length == 0) { bounds = new Bounds(); return; }
			Vector3 lo = vertices[0], hi = vertices[0];
			foreach (Vector3 v in vertices)
			{
				lo = new Vector3(Math.Min(lo.x, v.x), Math.Min(lo.y, v.y), Math.Min(lo.z, v.z));
				hi = new Vector3(Math.Max(hi.x, v.x), Math.Max(hi.y, v.y), Math.Max(hi.z, v.z));
			}
			bounds = new Bounds(new Vector3((lo.x + hi.x) / 2, (lo.y + hi.y) / 2, (lo.z + hi.z) / 2), new Vector3(hi.x - lo.x, hi.y - lo.y, hi.z - lo.z));
		}
	}

	public class AudioClip : Object
	{
		public byte[] data = new byte[0];
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float time;
		public bool loop;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which plays the clip once alongside whatever is
		/// playing; isPlaying and clip stay as they were.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
	}

	public static class PlayerPrefs
	{
		public static string path = "playerprefs.txt";
		static Dictionary<string, string> values;
		static string loadedFrom;

		static Dictionary<string, string> Values()
		{
			if (values != null && loadedFrom == path) return values;
			values = new Dictionary<string, string>();
			loadedFrom = path;
			if (File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int tab = line.IndexOf('\t');
					if (tab >= 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
				}
			return values;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Values().TryGetValue(key, out v) ? v : defaultValue; }

		/// <summary>
		/// Rewrites the whole file on every call, whereas Unity keeps changes in memory and writes
		/// them on Save or when the application quits.
		/// </summary>
		public static void SetString(string key, string value)
		{
			Values()[key] = value ?? "";
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in values) sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
			File.WriteAllText(path, sb.ToString());
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					c = n == 'n' ? '\n' : n == 'r' ? '\r' : n == 't' ? '\t' : n;
				}
				sb.Append(c);
			}
			return sb.ToString();
		}
	}

	public static class Application
	{
		public static string dataPath = AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

		/// <summary>
		/// Only prints the URL in this stub; Unity opens it with the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public class WWW
	{
		static readonly HttpClient client = new HttpClient();

		public string url;
		public bool isDone;
		public string error;
		public byte[] bytes = new byte[0];

		/// <summary>
		/// The download finishes inside the constructor here, so isDone is already true on return,
		/// whereas Unity's WWW loads in the background and must be waited on.
		/// </summary>
		public WWW(string url)
		{
			this.url = url;
			try
			{
				Uri uri;
				if (url == null || !Uri.TryCreate(url, UriKind.Absolute, out uri)) error = "Malformed URL: " + url;
				else if (uri.Scheme == "http" || uri.Scheme == "https")
				{
					using (HttpResponseMessage resp = client.GetAsync(uri).GetAwaiter().GetResult())
					{
						if ((int)resp.StatusCode >= 400) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
						else bytes = resp.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					}
				}
				else if (uri.Scheme == "file") bytes = File.ReadAllBytes(uri.LocalPath);
				else error = "Unsupported URL scheme: " + uri.Scheme;
			}
			catch (Exception e) { error = e.Message; bytes = new byte[0]; }
			isDone = true;
		}

		public string text { get { return error == null ? Encoding.UTF8.GetString(bytes) : ""; } }

		public AudioClip audioClip { get { AudioClip c = new AudioClip { data = bytes }; c.name = url; return c; } }

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (tex == null || error != null || bytes.Length == 0) return;
			try
			{
				ImageResult img = ImageResult.FromMemory(bytes, ColorComponents.RedGreenBlueAlpha);
				if (img == null || img.Data == null) return;
				tex.width = img.Width; tex.height = img.Height; tex.pixels = img.Data;
			}
			catch (Exception) { }
		}
	}
}
