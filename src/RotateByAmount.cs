/*
 * Applies the xrot, yrot and zrot Euler rotation, in degrees about local axes, once at Start.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class RotateByAmount : MonoBehaviour
{
	public float xrot;

	public float yrot;

	public float zrot;

	public virtual void Start()
	{
		transform.Rotate(xrot, yrot, zrot);
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
