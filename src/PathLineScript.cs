/*
 * Each frame snaps the two bone objects onto their targets and sets this object's position to the
 * start target minus the end target, which is the vector from end to start.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PathLineScript : MonoBehaviour
{
	public GameObject startbone;

	public GameObject endbone;

	public GameObject startbone_target;

	public GameObject endbone_target;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		startbone.transform.position = startbone_target.transform.position;
		endbone.transform.position = endbone_target.transform.position;
		transform.position = startbone_target.transform.position - endbone_target.transform.position;
	}

	public virtual void Main()
	{
	}
}
