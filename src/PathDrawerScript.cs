using System;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Draws the selected joint's path as maxframes points, one per frame.
/// </summary>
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
		// The vertex count is set before the joint search, so the line keeps maxframes points even
		// when no joint matches.
		lr.SetVertexCount(guiscript.maxframes);
		GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("Joint");
		GameObject[] array = gameObjectsWithTag;
		int length = array.Length;
		for (int num = 0; num < length; num++)
		{
			GameObject gameObject = array[num];
			JointScript jointScript = (JointScript)gameObject.GetComponent("JointScript");
			if (jointScript.name == guiscript.selectedjoint)
			{
				float num2 = 0f;
				int num3;
				for (num3 = 0; num3 < guiscript.maxframes; num3++)
				{
					float num4 = jointScript.xtranscurve.Evaluate(num2);
					float num5 = jointScript.ytranscurve.Evaluate(num2);
					float num6 = jointScript.ztranscurve.Evaluate(num2);
					Vector3 position = new Vector3(num4, num5, num6);
					lr.SetPosition(num3, position);
					// Each point is sampled one frametime after the last. For example, 30 frames
					// at a frametime of 0.1 cover times 0 to 2.9.
					num2 += guiscript.frametime;
				}
			}
		}
		if (guiscript.showedittangents > 0)
		{
			// The width is the only thing that shows or hides the line. The positions above are
			// updated either way.
			lr.SetWidth(0.1f, 0.1f);
		}
		else
		{
			lr.SetWidth(0f, 0f);
		}
	}

	public virtual void Main()
	{
	}
}
