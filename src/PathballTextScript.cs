/*
 * Keeps a GUIText label at the viewport position of a target plus an offset, optionally clamped
 * inside the screen, and shows it only while showlabel is set. SetText and SetTarget change its
 * text and its target.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
[RequireComponent(typeof(GUIText))]
public class PathballTextScript : MonoBehaviour
{
	public Transform target;

	public Vector3 offset;

	public bool clampToScreen;

	public float clampBorderSize;

	public bool useMainCamera;

	public Camera cam;

	private Transform thisTransform;

	private Transform camTransform;

	public Texture boxtexture;

	public bool showlabel;

	public GUIText gt;

	public PathballTextScript()
	{
		offset = Vector3.up;
		clampBorderSize = 0.05f;
		useMainCamera = true;
	}

	public virtual void Start()
	{
		gt = (GUIText)GetComponent("GUIText");
		thisTransform = transform;
		cam = Camera.mainCamera;
		camTransform = cam.transform;
	}

	public virtual void OnGUI()
	{
	}

	public virtual void Update()
	{
		if (showlabel)
		{
			gt.enabled = true;
		}
		if (!showlabel)
		{
			gt.enabled = false;
		}
		if (clampToScreen)
		{
			// In camera space z is forced to at least 1, so a target behind the camera still
			// projects in front of it.
			Vector3 vector = camTransform.InverseTransformPoint(target.position);
			vector.z = Mathf.Max(vector.z, 1f);
			thisTransform.position = cam.WorldToViewportPoint(camTransform.TransformPoint(vector + offset));
			// Viewport coordinates run from 0 to 1; with the default border of 0.05 the label
			// stays between 0.05 and 0.95 on each axis.
			thisTransform.position = new Vector3(Mathf.Clamp(thisTransform.position.x, clampBorderSize, 1f - clampBorderSize), Mathf.Clamp(thisTransform.position.y, clampBorderSize, 1f - clampBorderSize), thisTransform.position.z);
		}
		else
		{
			thisTransform.position = cam.WorldToViewportPoint(target.position + offset);
		}
	}

	public virtual void SetText(string intext)
	{
		gt.text = intext;
		Debug.Log(intext);
	}

	public virtual void SetTarget(Transform intrans)
	{
		target = intrans;
	}

	public virtual void Main()
	{
	}
}
