/*
 * Turns this object every frame to face the target, using a zero-duration iTween call so the turn
 * is immediate.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LookAtScript : MonoBehaviour
{
	public GameObject target;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		iTween.LookTo(gameObject, target.transform.position, 0f);
	}

	public virtual void Main()
	{
	}
}
