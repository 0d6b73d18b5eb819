/*
 * Sets the first renderer found on this object or its children to all-black materials while the
 * GUI's silhouettecount is positive. It goes back to the materials saved at Start when the count
 * is zero, and a negative count leaves whichever set is on.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SilhouetteScript : MonoBehaviour
{
	public GUIScript guiscript;

	public Material blackmat;

	public Material[] originalmats;

	public Material[] newmats;

	public virtual void Start()
	{
		guiscript = (GUIScript)Camera.mainCamera.GetComponent("GUIScript");
		originalmats = ((Renderer)GetComponentInChildren(typeof(Renderer))).renderer.materials;
		newmats = new Material[originalmats.Length];
		// One black entry per original material keeps the material count the same.
		for (int i = 0; i < newmats.Length; i++)
		{
			newmats[i] = blackmat;
		}
	}

	public virtual void Update()
	{
		if (guiscript.silhouettecount > 0)
		{
			((Renderer)GetComponentInChildren(typeof(Renderer))).materials = newmats;
		}
		if (guiscript.silhouettecount == 0)
		{
			((Renderer)GetComponentInChildren(typeof(Renderer))).materials = originalmats;
		}
	}

	public virtual void Main()
	{
	}
}
