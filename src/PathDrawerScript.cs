/*
 * Draws the selected joint's translation path as a line through maxframes samples of its curves,
 * one every frametime seconds from time 0. The line is visible only while the tangent editor count
 * is positive.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PathDrawerScript : MonoBehaviour
{
	public LineRenderer lr;

	public GUIScript guiscript;

	public virtual void Start()
	{
		guiscript = (GUIScript)Camera.mainCamera.GetComponent("GUIScript");
		lr = (LineRenderer)GetComponent("LineRenderer");
	}

	public virtual void Update()
	{
		lr.SetVertexCount(guiscript.maxframes);
		GameObject[] joints = GameObject.FindGameObjectsWithTag("Joint");
		foreach (GameObject joint in joints)
		{
			JointScript jointScript = (JointScript)joint.GetComponent("JointScript");
			if (jointScript.name == guiscript.selectedjoint)
			{
				float time = 0f;
				// With maxframes 4 and frametime 0.5, points are taken at times 0, 0.5, 1 and 1.5.
				for (int point = 0; point < guiscript.maxframes; point++)
				{
					float x = jointScript.xtranscurve.Evaluate(time);
					float y = jointScript.ytranscurve.Evaluate(time);
					float z = jointScript.ztranscurve.Evaluate(time);
					Vector3 position = new Vector3(x, y, z);
					lr.SetPosition(point, position);
					time += guiscript.frametime;
				}
			}
		}
		if (guiscript.showedittangents > 0)
		{
			lr.SetWidth(0.1f, 0.1f);
		}
		else
		{
			// Zero width hides the line without removing its points.
			lr.SetWidth(0f, 0f);
		}
	}

	public virtual void Main()
	{
	}
}
