/*
 * Rotates proxyobject by one-finger drags: a horizontal drag turns it about its local x axis and a
 * vertical drag about its local y axis, scaled by the two speed fields.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ProxySelector : MonoBehaviour
{
	public GameObject proxyobject;

	public float horizontalSpeed;

	public float verticalSpeed;

	public float hMoveSpeed;

	public float vMoveSpeed;

	public float xspeed;

	public float h;

	public float v;

	public float z;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		Touch[] touches = Input.touches;
		for (int i = 0; i < touches.Length; i++)
		{
			// Any touch count other than one is ignored, and with one touch the loop runs once.
			if (Input.touchCount != 1)
			{
				continue;
			}
			Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				h = horizontalSpeed * deltaPosition.x;
				proxyobject.transform.Rotate(h, 0f, 0f);
				v = verticalSpeed * deltaPosition.y;
				proxyobject.transform.Rotate(0f, v, 0f);
			}
		}
	}

	public virtual void Main()
	{
	}
}
