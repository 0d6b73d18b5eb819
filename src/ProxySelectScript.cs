/*
 * Makes this proxy's name the selected joint when a single touch begins on its collider. This
 * happens only in normal touch mode, with the dope sheet and tangent editor counts both zero.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class ProxySelectScript : MonoBehaviour
{
	public string proxyname;

	public GUIScript guiscript;

	public virtual void Start()
	{
		guiscript = (GUIScript)Camera.mainCamera.GetComponent("GUIScript");
	}

	public virtual void Update()
	{
		RaycastHit hitInfo = default(RaycastHit);
		Touch[] touches = Input.touches;
		for (int i = 0; i < touches.Length; i++)
		{
			Touch touch = touches[i];
			if (Input.touchCount == 1 && guiscript.touchmode == "normal" && guiscript.showdopesheet == 0 && guiscript.showedittangents == 0)
			{
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					Ray ray = Camera.main.ScreenPointToRay(touch.position);
					if (Physics.Raycast(ray, out hitInfo, 1000f) && hitInfo.transform == transform)
					{
						// Other scripts pick the joint to work on by matching this name against
						// joint object names.
						guiscript.selectedjoint = proxyname;
					}
				}
			}
		}
	}

	public virtual void Main()
	{
	}
}
