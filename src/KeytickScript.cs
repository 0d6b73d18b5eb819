/*
 * Moves this object each frame to the point that the selected joint's x, y and z translation
 * curves give at keytime.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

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
		GameObject[] joints = GameObject.FindGameObjectsWithTag("Joint");
		foreach (GameObject joint in joints)
		{
			JointScript jointScript = (JointScript)joint.GetComponent("JointScript");
			// Joints match by name; with no match the object keeps its last position, and with
			// several the last one found wins.
			if (jointScript.name == guiscript.selectedjoint)
			{
				float x = jointScript.xtranscurve.Evaluate(keytime);
				float y = jointScript.ytranscurve.Evaluate(keytime);
				float z = jointScript.ztranscurve.Evaluate(keytime);
				transform.position = new Vector3(x, y, z);
			}
		}
	}

	public virtual void Main()
	{
	}
}
