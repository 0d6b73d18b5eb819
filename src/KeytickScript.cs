using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Moves this marker to the selected joint's position at keytime, read from that joint's three
/// translation curves.
/// </summary>
[Serializable]
public class KeytickScript : MonoBehaviour
{
	public float keytime;

	public GUIScript guiscript;

	public virtual void Start()
	{
		guiscript = (GUIScript)Camera.mainCamera.GetComponent("GUIScript");
	}

	public virtual void Update()
	{
		// Scans every Joint-tagged object each frame; when several share the selected name, the
		// last one found wins.
		GameObject[] gameObjectsWithTag = GameObject.FindGameObjectsWithTag("Joint");
		GameObject[] array = gameObjectsWithTag;
		int length = array.Length;
		for (int i = 0; i < length; i++)
		{
			GameObject gameObject = array[i];
			JointScript jointScript = (JointScript)gameObject.GetComponent("JointScript");
			if (jointScript.name == guiscript.selectedjoint)
			{
				float num = jointScript.xtranscurve.Evaluate(keytime);
				float num2 = jointScript.ytranscurve.Evaluate(keytime);
				float num3 = jointScript.ztranscurve.Evaluate(keytime);
				transform.position = new Vector3(num, num2, num3);
			}
		}
	}

	public virtual void Main()
	{
	}
}
