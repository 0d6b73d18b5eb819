/*
 * Lets the user move, rotate or scale a selected prop by touch while the GUI script's touch mode
 * is "prop", and keeps a parented prop at a fixed offset from its parent. A tap that hits the prop
 * on layer 8 deselects every Prop-tagged object and selects this one. One-finger drags act in the
 * plane chosen by translateMode or rotationmode, and two-finger drags act on a third axis. The
 * GUI's prop_manipulatemode picks translate, rotate or scale, and the select indicator follows the
 * prop after each change.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PropScript : MonoBehaviour
{
	public GUIScript guiscript;

	public GameObject parentobj;

	public bool parented;

	public bool selected;

	public GameObject selectindicator;

	public float horizontalSpeed;

	public float verticalSpeed;

	public float hMoveSpeed;

	public float vMoveSpeed;

	public float xspeed;

	public float h;

	public float v;

	public float z;

	public float xTransOffset;

	public float yTransOffset;

	public float zTransOffset;

	public float xRotOffset;

	public float yRotOffset;

	public float zRotOffset;

	public string translateMode;

	public string rotationmode;

	public PropScript()
	{
		horizontalSpeed = 0.5f;
		verticalSpeed = 0.5f;
		hMoveSpeed = 0.01f;
		vMoveSpeed = 0.01f;
	}

	public virtual void Start()
	{
		guiscript = (GUIScript)Camera.mainCamera.GetComponent("GUIScript");
		selectindicator = GameObject.FindGameObjectWithTag("SelectIndicator");
	}

	public virtual void Update()
	{
		if (parented)
		{
			// Offsets come from SetParentOffset, so it must run after parentobj is set and before
			// parented is turned on, or the prop is placed by stale offsets.
			transform.position = parentobj.transform.position + new Vector3(xTransOffset, yTransOffset, zTransOffset);
		}
		if (guiscript.touchmode == "prop")
		{
			RaycastHit hitInfo = default(RaycastHit);
			Touch[] touches = Input.touches;
			for (int i = 0; i < touches.Length; i++)
			{
				Touch touch = touches[i];
				// With one finger the loop runs once, so this block acts a single time per frame.
				if (Input.touchCount == 1)
				{
					Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
					if (Input.GetTouch(0).phase == TouchPhase.Began)
					{
						Ray ray = Camera.main.ScreenPointToRay(touch.position);
						int layer = 8;
						// 1 << 8 = 256, a mask that hits only layer 8, so the prop must sit on
						// that layer to be tapped.
						int layerMask = 1 << layer;
						if (Physics.Raycast(ray, out hitInfo, 1000f, layerMask) && hitInfo.transform == transform)
						{
							DeselectAllProps();
							selected = true;
						}
					}
					// Drags move only the selected props.
					if (Input.GetTouch(0).phase == TouchPhase.Moved && selected)
					{
						if (guiscript.prop_manipulatemode == "trans")
						{
							if (translateMode == "XY")
							{
								h = hMoveSpeed * deltaPosition.x;
								// Translate uses local axes; when the camera's z is below the
								// prop's, a rightward drag moves along +x, otherwise along -x.
								if (this.IsCameraBehind())
								{
									transform.Translate(h, 0f, 0f);
								}
								else
								{
									transform.Translate(-h, 0f, 0f);
								}
								v = vMoveSpeed * deltaPosition.y;
								transform.Translate(0f, v, 0f);
							}
							if (translateMode == "YZ")
							{
								h = hMoveSpeed * deltaPosition.x;
								// Here the sign rule is reversed: +y when the camera is not
								// behind, -y when it is.
								if (!this.IsCameraBehind())
								{
									transform.Translate(0f, h, 0f);
								}
								else
								{
									transform.Translate(0f, -h, 0f);
								}
								v = vMoveSpeed * deltaPosition.y;
								transform.Translate(0f, 0f, v);
							}
						}
						else if (guiscript.prop_manipulatemode == "rot")
						{
							if (rotationmode == "XY")
							{
								// Rotation speeds are degrees per pixel: at 0.5, a 10-pixel drag
								// turns the prop 5 degrees.
								h = horizontalSpeed * deltaPosition.x;
								transform.Rotate(h, 0f, 0f);
								v = verticalSpeed * deltaPosition.y;
								transform.Rotate(0f, v, 0f);
							}
							if (rotationmode == "YZ")
							{
								h = horizontalSpeed * deltaPosition.x;
								transform.Rotate(0f, h, 0f);
								v = verticalSpeed * deltaPosition.y;
								transform.Rotate(v, 0f, 0f);
							}
						}
						else if (guiscript.prop_manipulatemode == "scale")
						{
							// Scale changes only in x and y: a drag of (10, -5) at 0.01 adds 0.1
							// to x scale and takes 0.05 from y.
							h = hMoveSpeed * deltaPosition.x;
							v = vMoveSpeed * deltaPosition.y;
							transform.localScale = transform.localScale + new Vector3(h, v, 0f);
						}
						selectindicator.transform.position = transform.position;
					}
				}
				// With two fingers, only touch 0's drag is used, in the first pass. It moves the prop
				// along the third axis or spins it about z. The v values here are computed and never
				// applied.
				if (Input.touchCount == 2 && i == 0)
				{
					Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
					if (Input.GetTouch(0).phase == TouchPhase.Moved && selected)
					{
						if (guiscript.prop_manipulatemode == "trans")
						{
							if (translateMode == "XY")
							{
								h = hMoveSpeed * deltaPosition.x;
								transform.Translate(0f, 0f, h);
								v = vMoveSpeed * deltaPosition.y;
							}
							if (translateMode == "YZ")
							{
								h = hMoveSpeed * deltaPosition.x;
								transform.Translate(h, 0f, 0f);
								v = vMoveSpeed * deltaPosition.y;
							}
						}
						else if (guiscript.prop_manipulatemode == "rot")
						{
							if (rotationmode == "XY")
							{
								h = horizontalSpeed * deltaPosition.x;
								transform.Rotate(0f, 0f, h);
							}
							if (rotationmode == "YZ")
							{
								h = horizontalSpeed * deltaPosition.x;
								transform.Rotate(0f, 0f, h);
							}
						}
						selectindicator.transform.position = transform.position;
					}
				}
			}
		}
	}

	public virtual void DeselectAllProps()
	{
		// GetComponent is used on every Prop-tagged object, so each must carry a PropScript.
		GameObject[] props = GameObject.FindGameObjectsWithTag("Prop");
		foreach (GameObject prop in props)
		{
			PropScript propScript = (PropScript)prop.GetComponent("PropScript");
			propScript.selected = false;
		}
	}

	public virtual void SetParentOffset()
	{
		// Offsets are world-space differences; with no parent they keep their old values.
		if (parentobj)
		{
			xTransOffset = transform.position.x - parentobj.transform.position.x;
			yTransOffset = transform.position.y - parentobj.transform.position.y;
			zTransOffset = transform.position.z - parentobj.transform.position.z;
		}
	}

	public virtual bool IsCameraBehind()
	{
		bool result = false;
		Transform cameraTransform = Camera.main.transform;
		// Only world z is compared, so "behind" means the camera sits at lower z than the prop,
		// whichever way either faces.
		if (cameraTransform.position.z < this.transform.position.z)
		{
			result = true;
		}
		return result;
	}

	public virtual void Main()
	{
	}
}
