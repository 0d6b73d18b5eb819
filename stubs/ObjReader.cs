// Outside library replaced (ObjReader): own small OBJ reader written from how the scripts call it; no package serves it.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class Result
{
	public string objName;
	public Mesh objMesh;
	public bool succeeded;
	public string warnMessage = "";
	public string errorMessage = "";
}

public class ObjReader
{
	public static ObjReader use = new ObjReader();

	class Part
	{
		public string name, error;
		public bool hasUv, hasNormal, hasFaces;
		public List<Vector3> verts = new List<Vector3>(), normals = new List<Vector3>();
		public List<Vector2> uvs = new List<Vector2>();
		public List<int> tris = new List<int>();
		public List<int> skipped = new List<int>();
	}

	static readonly char[] blanks = { ' ', '\t' };

	static float Num(string[] t, int i, bool needed)
	{
		if (i >= t.Length) { if (needed) throw new FormatException("needs 3 numbers"); return 0; }
		string s = t[i];
		float f;
		if (!float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) throw new FormatException("'" + s + "' is not a number");
		return f;
	}

	static int Index(string s, int count, string what)
	{
		int i;
		if (!int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) throw new FormatException("'" + s + "' is not an index");
		int at = i > 0 ? i - 1 : count + i;
		if (i == 0 || at < 0 || at >= count) throw new FormatException(what + " index " + i + " out of range (" + count + " defined)");
		return at;
	}

	public Result[] ReadFile(string objText)
	{
		List<Vector3> pos = new List<Vector3>(), nrm = new List<Vector3>();
		List<Vector2> tex = new List<Vector2>();
		List<Part> parts = new List<Part>();
		Part cur = new Part { name = "default" };
		parts.Add(cur);
		bool named = false;
		string[] lines = (objText ?? "").Split('\n');
		for (int n = 0; n < lines.Length; n++)
		{
			string[] t = lines[n].TrimEnd('\r').Split(blanks, StringSplitOptions.RemoveEmptyEntries);
			if (t.Length == 0 || t[0].StartsWith("#")) continue;
			try
			{
				switch (t[0])
				{
					case "o": case "g":
						cur = new Part { name = t.Length > 1 ? string.Join(" ", t, 1, t.Length - 1) : "default" };
						parts.Add(cur);
						named = true;
						break;
					case "v": case "vn": case "vt":
						float a = 0, b = 0, c3 = 0;
						try { a = Num(t, 1, t[0] != "vt"); b = Num(t, 2, t[0] != "vt"); c3 = Num(t, 3, t[0] != "vt"); }
						finally { if (t[0] == "vt") tex.Add(new Vector2 { x = a, y = b }); else (t[0] == "v" ? pos : nrm).Add(new Vector3(a, b, c3)); }
						break;
					case "f":
						if (cur.error != null) break;
						if (t.Length < 4) throw new FormatException("a face needs at least 3 corners");
						int first = cur.verts.Count;
						List<Vector3> cv = new List<Vector3>(), cn = new List<Vector3>();
						List<Vector2> ct = new List<Vector2>();
						bool anyUv = false, anyN = false;
						for (int c = 1; c < t.Length; c++)
						{
							string[] k = t[c].Split('/');
							if (k.Length > 3) throw new FormatException("bad corner '" + t[c] + "'");
							cv.Add(pos[Index(k[0], pos.Count, "vertex")]);
							bool hu = k.Length > 1 && k[1] != "", hn = k.Length > 2 && k[2] != "";
							ct.Add(hu ? tex[Index(k[1], tex.Count, "uv")] : new Vector2());
							cn.Add(hn ? nrm[Index(k[2], nrm.Count, "normal")] : new Vector3(0, 0, 0));
							anyUv |= hu; anyN |= hn;
						}
						cur.verts.AddRange(cv); cur.uvs.AddRange(ct); cur.normals.AddRange(cn);
						cur.hasUv |= anyUv; cur.hasNormal |= anyN; cur.hasFaces = true;
						for (int c = 1; c + 1 < cv.Count; c++) cur.tris.AddRange(new[] { first, first + c, first + c + 1 });
						break;
					case "mtllib": case "usemtl": case "s": case "l":
						break;
					default:
						cur.skipped.Add(n + 1);
						break;
				}
			}
			catch (FormatException e)
			{
				if (cur.error == null) cur.error = "Line " + (n + 1) + " (" + t[0] + "): " + e.Message;
			}
		}
		if (named && !parts[0].hasFaces && parts[0].error == null)
		{
			parts[1].skipped.InsertRange(0, parts[0].skipped);
			parts.RemoveAt(0);
		}
		Result[] results = new Result[parts.Count];
		for (int i = 0; i < parts.Count; i++)
		{
			Part p = parts[i];
			Result r = new Result { objName = p.name, succeeded = p.error == null };
			if (p.skipped.Count > 0) r.warnMessage = "Skipped lines: " + string.Join(", ", p.skipped);
			if (p.error != null) r.errorMessage = p.error;
			else
			{
				Mesh m = new Mesh { vertices = p.verts.ToArray(), triangles = p.tris.ToArray() };
				m.name = p.name;
				if (p.hasUv) m.uv = p.uvs.ToArray();
				if (p.hasNormal) m.normals = p.normals.ToArray();
				m.RecalculateBounds();
				r.objMesh = m;
			}
			results[i] = r;
		}
		return results;
	}
}
