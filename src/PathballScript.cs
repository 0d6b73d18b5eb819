/*
 * A draggable ball standing for one key of the selected joint's path. Touching it selects it and
 * clears selected on every other Pathball. Dragging a selected ball moves it in local x and y and
 * rewrites the key at keyframeindex on the joint's three translation curves to the ball's world
 * position. Selection is a "yes"/"no" string that also picks the material.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class PathballScript : MonoBehaviour
{
	public int keyframeindex;

	public int keyframe;

	public float intangent;

	public float outtangent;

	public float speed;

	public string selected;

	public float lastX;

	public float lastY;

	public GUISkin ipad1skin;

	public GUISkin ipad2skin;

	public GUIScript guiscript;

	public Material normalmat;

	public Material selectedmat;

	public GameObject ptextobject;

	public GameObject ptobj;

	public PathballTextScript ptscript;

	public virtual void Start()
	{
		selected = "no";
		guiscript = (GUIScript)Camera.mainCamera.GetComponent("GUIScript");
	}

	public virtual void Update()
	{
		if (selected == "yes")
		{
			renderer.material = selectedmat;
		}
		else
		{
			renderer.material = normalmat;
		}
		// The loop always reads touch 0, so only its first pass acts.
		Touch[] touches = Input.touches;
		for (int i = 0; i < touches.Length; i++)
		{
			Touch touch = touches[i];
			if (Input.touchCount <= 0 || i > 0)
			{
				continue;
			}
			Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				lastX = deltaPosition.x;
				lastY = deltaPosition.y;
				// Only a ray that hits this ball's own collider within 1000 units selects it.
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit hitInfo = default(RaycastHit);
				if (Physics.Raycast(ray, out hitInfo, 1000f) && hitInfo.collider.gameObject == gameObject)
				{
					GameObject[] balls = GameObject.FindGameObjectsWithTag("Pathball");
					foreach (GameObject ballObject in balls)
					{
						PathballScript pathballScript = (PathballScript)ballObject.GetComponent("PathballScript");
						pathballScript.selected = "no";
					}
					selected = "yes";
				}
			}
			if (Input.GetTouch(0).phase != TouchPhase.Moved)
			{
				continue;
			}
			if (selected == "yes")
			{
				Vector3 localPosition = transform.localPosition;
				// Screen drag is scaled by speed: a 20-pixel drag with speed 0.01 moves the ball
				// 0.2 units.
				localPosition.x += deltaPosition.x * speed;
				transform.localPosition = localPosition;
				localPosition = transform.localPosition;
				localPosition.y += deltaPosition.y * speed;
				transform.localPosition = localPosition;
				// The ball may not go below a local height of 0.1.
				if (!(transform.localPosition.y >= 0.1f))
				{
					localPosition = transform.localPosition;
					localPosition.y = 0.1f;
					transform.localPosition = localPosition;
				}
				SetKeyframeValues();
			}
		}
	}

	public virtual void SetKeyframeValues()
	{
		GameObject[] joints = GameObject.FindGameObjectsWithTag("Joint");
		foreach (GameObject joint in joints)
		{
			JointScript jointScript = (JointScript)joint.GetComponent("JointScript");
			if (jointScript.name == guiscript.selectedjoint)
			{
				// The time comes from the x curve and is reused for all three curves, which
				// assumes they share key times at this index.
				float time = jointScript.xtranscurve.keys[keyframeindex].time;
				// Removing the key and adding one at the same time replaces its value while
				// keeping its time.
				jointScript.xtranscurve.RemoveKey(keyframeindex);
				jointScript.ytranscurve.RemoveKey(keyframeindex);
				jointScript.ztranscurve.RemoveKey(keyframeindex);
				jointScript.xtranscurve.AddKey(time, transform.position.x);
				jointScript.ytranscurve.AddKey(time, transform.position.y);
				jointScript.ztranscurve.AddKey(time, transform.position.z);
			}
		}
	}

	public virtual void Main()
	{
	}
}
