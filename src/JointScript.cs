/*
 * Records and plays back keyframe animation for one joint of a posable rig that is manipulated by
 * touch. Start captures the joint's starting transform and seeds every curve group with a key at
 * time 0. Update selects the joint with a raycast, rotates or moves it while a finger drags,
 * deletes the key at the current play time during the drag, and calls SetKey when the finger
 * lifts. SetKey writes the pose into several parallel curve groups: absolute rotation, rotation
 * and translation offsets for a Blender export, a remapped set for a Maya export, and world
 * translation for IK joints. DeleteKey, MoveKey and the selection helpers edit those groups
 * together, and Animate and UpdateForScrubbing read them back onto the transform through iTween.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class JointScript : MonoBehaviour
{
	/// <summary>
	/// Name written into guiscript.selectedjoint when this joint is touched; dragging only acts
	/// while the two names match.
	/// </summary>
	public string jointname;
	/// <summary>
	/// Compared against "Normal" and "IK": IK joints can be translated and key world position,
	/// Normal joints only rotate.
	/// </summary>
	public string jointtype;
	/// <summary>
	/// Compared against "XY" and "YZ" to choose the local axes a drag rotates about.
	/// </summary>
	public string rotationmode;
	public string translateMode;
	public bool ikconstrained;
	public bool IKCanRotate;
	public int proxyselector;
	public string proxyobjectname;
	public bool isproxy;
	public bool exportTranslate;
	public bool exportRotation;
	public bool exportScale;
	public GUIScript guiscript;
	public GameObject selectindicator;
	/// <summary>
	/// Degrees of rotation per pixel of touch movement; hMoveSpeed and vMoveSpeed below are the
	/// matching units of translation per pixel.
	/// </summary>
	public float horizontalSpeed;
	public float verticalSpeed;
	public float hMoveSpeed;
	public float vMoveSpeed;
	public float xspeed;
	public float h;
	public float v;
	public float z;
	/// <summary>
	/// Screen area in which a touch may drag or key the joint; Start sets it to start 200 pixels in
	/// and 30 down and to reach 150 pixels short of the screen height.
	/// </summary>
	public Rect camerarect;
	public bool dragging;
	/// <summary>
	/// Euler angles at Start, restored by ResetPositions.
	/// </summary>
	public float xrot;
	public float yrot;
	public float zrot;
	/// <summary>
	/// Reference angles for SetKey's unwrapping; they are assigned only in Start in this file.
	/// </summary>
	public float lastxrot;
	public float lastyrot;
	public float lastzrot;
	public float scalex;
	public float scaley;
	public float scalez;
	/// <summary>
	/// Absolute rotation per axis, kept near the start angle so that interpolation does not spin
	/// the long way around.
	/// </summary>
	public AnimationCurve xrotcurve;
	public AnimationCurve yrotcurve;
	public AnimationCurve zrotcurve;
	/// <summary>
	/// Rotation and world translation as offsets from the start pose.
	/// </summary>
	public AnimationCurve blenderEulerX;
	public AnimationCurve blenderEulerY;
	public AnimationCurve blenderEulerZ;
	public AnimationCurve blenderTransX;
	public AnimationCurve blenderTransY;
	public AnimationCurve blenderTransZ;
	/// <summary>
	/// Rotation offsets with axes reassigned and signs changed by SetKey, plus local position.
	/// </summary>
	public AnimationCurve mayaRotX;
	public AnimationCurve mayaRotY;
	public AnimationCurve mayaRotZ;
	public AnimationCurve mayaTransX;
	public AnimationCurve mayaTransY;
	public AnimationCurve mayaTransZ;
	/// <summary>
	/// Set when a drag has changed the joint; a touch ending with it set writes a key and clears
	/// it.
	/// </summary>
	public bool canAutoKey;
	/// <summary>
	/// World position at Start, used as the base for Blender translation offsets and restored by
	/// ResetPositions.
	/// </summary>
	public float xtrans;
	public float ytrans;
	public float ztrans;
	public float localStartX;
	public float localStartY;
	public float localStartZ;
	public AnimationCurve xtranscurve;
	public AnimationCurve ytranscurve;
	public AnimationCurve ztranscurve;
	public AnimationCurve scalexcurve;
	public AnimationCurve scaleycurve;
	public AnimationCurve scalezcurve;
	/// <summary>
	/// Clipboard for CopyPose and PastePose; only the translation and rotation fields are written
	/// here.
	/// </summary>
	public float copyTransX;
	public float copyTransY;
	public float copyTransZ;
	public float copyRotX;
	public float copyRotY;
	public float copyRotZ;
	public float copyScaleX;
	public float copyScaleY;
	public float copySclaeZ;
	public float selectedkeyStartTime;
	public float selectedkeyEndTime;
	/// <summary>
	/// Selected keys as frame numbers, boxed in a UnityScript Array.
	/// </summary>
	public Array selectedkeys;
	/// <summary>
	/// Selected keys as times in seconds, used by MoveSelectedKeys.
	/// </summary>
	public Array selectedkeystime;
	/// <summary>
	/// Time of the most recent SetKey; UndoPose deletes the key at this time.
	/// </summary>
	public float lastKeyTime;
	/// <summary>
	/// Pose snapshot taken by RecordUndoPositions and restored by UndoPose.
	/// </summary>
	public float lastTransX;
	public float lastTransY;
	public float lastTransZ;
	public float lastRotX;
	public float lastRotY;
	public float lastRotZ;
	public float lastScaleX;
	public float lastScaleY;
	public float lastScaleZ;

	/// <summary>
	/// The selection arrays are created here so the selection helpers work even before Start runs.
	/// </summary>
	public JointScript()
	{
		this.selectedkeyStartTime = -1;
		this.selectedkeyEndTime = -1;
		this.selectedkeys = new Array();
		this.selectedkeystime = new Array();
	}

	/// <summary>
	/// The curve fields are used without being created in this method, so each must already hold a
	/// curve when Start runs.
	/// </summary>
	public virtual void Start()
	{
		this.guiscript = (GUIScript)Camera.mainCamera.GetComponent("GUIScript");
		this.camerarect = new Rect(200, 30, Screen.width, Screen.height - 150);
		this.selectindicator = GameObject.FindWithTag("SelectIndicator");
		this.dragging = false;
		this.xrot = this.transform.eulerAngles.x;
		this.yrot = this.transform.eulerAngles.y;
		this.zrot = this.transform.eulerAngles.z;
		this.lastxrot = this.transform.eulerAngles.x;
		this.lastyrot = this.transform.eulerAngles.y;
		this.lastzrot = this.transform.eulerAngles.z;
		// Every curve group gets a key at time 0 so that Evaluate returns the start pose before
		// any other key exists: absolute values for rotation, translation and scale, zero offsets
		// for the Blender and Maya rotation curves, and local position for Maya translation.
		this.xrotcurve.AddKey(0, this.xrot);
		this.yrotcurve.AddKey(0, this.yrot);
		this.zrotcurve.AddKey(0, this.zrot);
		this.xtrans = this.transform.position.x;
		this.ytrans = this.transform.position.y;
		this.ztrans = this.transform.position.z;
		this.localStartX = this.transform.localPosition.x;
		this.localStartY = this.transform.localPosition.y;
		this.localStartZ = this.transform.localPosition.z;
		this.xtranscurve.AddKey(0, this.xtrans);
		this.ytranscurve.AddKey(0, this.ytrans);
		this.ztranscurve.AddKey(0, this.ztrans);
		this.scalexcurve.AddKey(0, this.transform.localScale.x);
		this.scaleycurve.AddKey(0, this.transform.localScale.y);
		this.scalezcurve.AddKey(0, this.transform.localScale.z);
		this.blenderEulerX.AddKey(0, 0);
		this.blenderEulerY.AddKey(0, 0);
		this.blenderEulerZ.AddKey(0, 0);
		this.blenderTransX.AddKey(0, 0);
		this.blenderTransY.AddKey(0, 0);
		this.blenderTransZ.AddKey(0, 0);
		this.mayaRotX.AddKey(0, 0);
		this.mayaRotY.AddKey(0, 0);
		this.mayaRotZ.AddKey(0, 0);
		this.mayaTransX.AddKey(0, this.transform.localPosition.x);
		this.mayaTransY.AddKey(0, this.transform.localPosition.y);
		this.mayaTransZ.AddKey(0, this.transform.localPosition.z);
		this.canAutoKey = false;
		// Seeds the undo snapshot so UndoPose has a pose even before the joint is first selected.
		this.RecordUndoPositions();
		this.selectedkeys = new Array();
		this.selectedkeystime = new Array();
	}

	public virtual void Update()
	{
		// Every JointScript runs this loop, and each one reacts only to touches that hit its own
		// collider or that occur while it is the selected joint.
		RaycastHit hit = new RaycastHit();
		Touch[] touches = Input.touches;
		for (int i = 0; i < touches.Length; i++)
		{
			// Multi-touch is read through GetTouch(0), so the two-finger gesture runs in the first
			// pass only.
			Touch touch = touches[i];
			// A drag needs exactly one touch, normal touch mode, and neither the dope sheet nor
			// the tangent editor open.
			if (Input.touchCount == 1 && this.guiscript.touchmode == "normal" && this.guiscript.showdopesheet == 0 && this.guiscript.showedittangents == 0)
			{
				Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
				if (Input.GetTouch(0).phase == TouchPhase.Began)
				{
					Ray ray = Camera.main.ScreenPointToRay(touch.position);
					int layer = 9;
					// 1 << 9 gives a mask of 512, so the raycast only hits colliders on layer 9,
					// and only up to 1000 units away.
					int layerMask = 1 << layer;
					// Comparing the hit with this transform makes only the touched joint react,
					// even though every joint casts the same ray.
					if (Physics.Raycast(ray, out hit, 1000, layerMask) && hit.transform == this.transform)
					{
						this.selectindicator.transform.position = this.transform.position;
						this.guiscript.selectedjoint = this.jointname;
						this.guiscript.GetProxyObjectInfo();
						// The snapshot is taken on selection, so UndoPose returns to the pose the
						// joint had before this drag.
						this.RecordUndoPositions();
					}
				}
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					if (this.jointtype == "Normal" && this.guiscript.playmode == "Normal" && this.guiscript.selectedjoint == this.jointname && this.camerarect.Contains(Input.mousePosition))
					{
						if (this.rotationmode == "XY")
						{
							// Example: a 10 pixel horizontal move with horizontalSpeed 0.5 gives h
							// = 5, a 5 degree turn about the local X axis.
							this.h = (this.horizontalSpeed * deltaPosition.x);
							this.transform.Rotate(this.h, 0, 0);
							this.v = (this.verticalSpeed * deltaPosition.y);
							this.transform.Rotate(0, this.v, 0);
							this.canAutoKey = true;
						}
						if (this.rotationmode == "YZ")
						{
							this.h = (this.horizontalSpeed * deltaPosition.x);
							this.transform.Rotate(0, 0, this.h);
							this.v = (this.verticalSpeed * deltaPosition.y);
							this.transform.Rotate(0, this.v, 0);
							this.canAutoKey = true;
						}
						// For Normal joints this runs on every moved frame, even if neither
						// rotation mode matched.
						this.DeleteKey(this.guiscript.playtime);
					}
					if (this.jointtype == "IK" && this.guiscript.playmode == "Normal" && this.guiscript.selectedjoint == this.jointname && this.guiscript.showedittangents == 0 && this.camerarect.Contains(Input.mousePosition))
					{
						// transmode 0 translates the joint and transmode 1 rotates it; rotation
						// also needs IKCanRotate.
						if (this.guiscript.transmode == 0)
						{
							if (this.translateMode == "XY")
							{
								this.h = (this.hMoveSpeed * deltaPosition.x);
								// The horizontal direction is flipped depending on which side of
								// the joint the camera is on along Z, so a drag to the right moves
								// the joint the same way on screen.
								if (this.IsCameraBehind())
								{
									this.transform.Translate(this.h, 0, 0);
								}
								else
								{
									this.transform.Translate(-this.h, 0, 0);
								}
								this.v = (this.vMoveSpeed * deltaPosition.y);
								this.transform.Translate(0, this.v, 0);
								this.canAutoKey = true;
							}
							if (this.translateMode == "YZ")
							{
								this.h = (this.hMoveSpeed * deltaPosition.x);
								if (!this.IsCameraBehind())
								{
									this.transform.Translate(0, this.h, 0);
								}
								else
								{
									this.transform.Translate(0, -this.h, 0);
								}
								this.v = (this.vMoveSpeed * deltaPosition.y);
								this.transform.Translate(0, 0, this.v);
								this.canAutoKey = true;
							}
						}
						if (this.guiscript.transmode == 1 && this.IKCanRotate)
						{
							if (this.rotationmode == "XY")
							{
								this.h = (this.horizontalSpeed * deltaPosition.x);
								this.transform.Rotate(this.h, 0, 0);
								this.v = (this.verticalSpeed * deltaPosition.y);
								this.transform.Rotate(0, this.v, 0);
								this.canAutoKey = true;
							}
							if (this.rotationmode == "YZ")
							{
								this.h = (this.horizontalSpeed * deltaPosition.x);
								this.transform.Rotate(0, this.h, 0);
								this.v = (this.verticalSpeed * deltaPosition.y);
								this.transform.Rotate(this.v, 0, 0);
								this.canAutoKey = true;
							}
						}
						this.selectindicator.transform.position = this.transform.position;
						// Only a joint that moved loses its key here, as it is keyed again on lift.
						if (this.canAutoKey) this.DeleteKey(this.guiscript.playtime);
					}
				}
				// Lifting the finger keys the pose at the current play time, but only if the drag
				// actually changed the joint.
				if (Input.GetTouch(0).phase == TouchPhase.Ended && this.guiscript.touchmode == "normal" && this.canAutoKey && this.guiscript.selectedjoint == this.jointname && this.camerarect.Contains(Input.mousePosition))
				{
					this.SetKey(this.guiscript.playtime);
					this.canAutoKey = false;
				}
			}
			// Two fingers twist about the local Z axis, or for IK joints in transmode 0 move along
			// the axis that the single-finger drag leaves out.
			if (Input.touchCount == 2 && this.guiscript.touchmode == "normal" && i == 0)
			{
				Vector2 deltaPosition = Input.GetTouch(0).deltaPosition;
				if (Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					if (this.jointtype == "Normal" && this.guiscript.playmode == "Normal" && this.guiscript.selectedjoint == this.jointname && this.camerarect.Contains(Input.mousePosition))
					{
						if (this.rotationmode == "XY")
						{
							this.h = (this.horizontalSpeed * deltaPosition.x);
							this.transform.Rotate(0, 0, this.h);
							this.canAutoKey = true;
						}
						if (this.rotationmode == "YZ")
						{
							this.h = (this.horizontalSpeed * deltaPosition.x);
							this.transform.Rotate(0, 0, this.h);
							this.canAutoKey = true;
						}
						this.DeleteKey(this.guiscript.playtime);
					}
					if (this.jointtype == "IK" && this.guiscript.playmode == "Normal" && this.guiscript.selectedjoint == this.jointname && this.camerarect.Contains(Input.mousePosition))
					{
						if (this.guiscript.transmode == 0)
						{
							if (this.translateMode == "XY")
							{
								this.h = (this.hMoveSpeed * deltaPosition.x);
								// Only h is applied here; v is computed but not used for
								// translation.
								this.transform.Translate(0, 0, this.h);
								this.v = (this.vMoveSpeed * deltaPosition.y);
								this.canAutoKey = true;
							}
							if (this.translateMode == "YZ")
							{
								this.h = (this.hMoveSpeed * deltaPosition.x);
								this.transform.Translate(this.h, 0, 0);
								this.v = (this.vMoveSpeed * deltaPosition.y);
								this.canAutoKey = true;
							}
						}
						if (this.guiscript.transmode == 1 && this.IKCanRotate)
						{
							if (this.rotationmode == "XY")
							{
								this.h = (this.horizontalSpeed * deltaPosition.x);
								this.transform.Rotate(0, 0, this.h);
								this.canAutoKey = true;
							}
							if (this.rotationmode == "YZ")
							{
								this.h = (this.horizontalSpeed * deltaPosition.x);
								this.transform.Rotate(0, 0, this.h);
								this.canAutoKey = true;
							}
						}
						if (this.canAutoKey) this.DeleteKey(this.guiscript.playtime);
						this.selectindicator.transform.position = this.transform.position;
					}
				}
				// Same keying on lift as the one-finger case, except that touch mode is not
				// checked again.
				if (Input.GetTouch(0).phase == TouchPhase.Ended && this.canAutoKey && this.guiscript.selectedjoint == this.jointname && this.camerarect.Contains(Input.mousePosition))
				{
					this.SetKey(this.guiscript.playtime);
					this.canAutoKey = false;
				}
			}
		}
	}

	public virtual void SetKey(float keytime)
	{
		// A key already at this time is removed first, so the new pose replaces it.
		this.DeleteKey(keytime);
		this.lastKeyTime = keytime;
		// DeltaAngle(current, last) is the shortest signed turn from the current angle to the
		// start angle. Example: start 10, current 350 gives 20, so the key is 10 - 20 = -10 rather
		// than 350, which keeps the curve continuous.
		float deltaX = Mathf.DeltaAngle(this.transform.eulerAngles.x, this.lastxrot);
		float deltaY = Mathf.DeltaAngle(this.transform.eulerAngles.y, this.lastyrot);
		float deltaZ = Mathf.DeltaAngle(this.transform.eulerAngles.z, this.lastzrot);
		this.xrotcurve.AddKey(keytime, this.lastxrot + -deltaX);
		this.yrotcurve.AddKey(keytime, this.lastyrot + -deltaY);
		this.zrotcurve.AddKey(keytime, this.lastzrot + -deltaZ);
		// Blender rotation keys are offsets from the start angle, with the sign of the Y offset
		// reversed; the example above gives X = -20.
		this.blenderEulerX.AddKey(keytime, -deltaX);
		this.blenderEulerY.AddKey(keytime, deltaY);
		this.blenderEulerZ.AddKey(keytime, -deltaZ);
		// The Maya rotation curves take the offsets with axes reassigned: X from Y negated, Y from
		// Z, and Z from X negated.
		this.mayaRotX.AddKey(keytime, -deltaY);
		this.mayaRotY.AddKey(keytime, deltaZ);
		this.mayaRotZ.AddKey(keytime, -deltaX);
		this.mayaTransX.AddKey(keytime, this.transform.localPosition.x);
		this.mayaTransY.AddKey(keytime, this.transform.localPosition.y);
		this.mayaTransZ.AddKey(keytime, this.transform.localPosition.z);
		// Only IK joints key world position in xtranscurve; Normal joints keep just the key at 0
		// from Start.
		if (this.jointtype == "IK")
		{
			this.xtranscurve.AddKey(keytime, this.transform.position.x);
			this.ytranscurve.AddKey(keytime, this.transform.position.y);
			this.ztranscurve.AddKey(keytime, this.transform.position.z);
		}
		// World offset from the Start position. Example: start x 1.0 and current x 1.5 give a
		// Blender X key of 0.5.
		float offsetX = this.transform.position.x - this.xtrans;
		float offsetY = this.transform.position.y - this.ytrans;
		float offsetZ = this.transform.position.z - this.ztrans;
		// Local offsets are computed only for the log line below and are not written to any curve.
		float localOffsetX = this.transform.localPosition.x - this.localStartX;
		float localOffsetY = this.transform.localPosition.y - this.localStartY;
		float localOffsetZ = this.transform.localPosition.z - this.localStartZ;
		Debug.Log("Pos x=" + offsetX + "  Pos y=" + offsetY + "  Pos z=" + offsetZ);
		Debug.Log("Local x=" + localOffsetX + "  Local y=" + localOffsetY + "  Local z=" + localOffsetZ);
		this.blenderTransX.AddKey(keytime, offsetX);
		this.blenderTransY.AddKey(keytime, offsetY);
		this.blenderTransZ.AddKey(keytime, offsetZ);
	}

	/// <summary>
	/// Works only on xtranscurve. Each Keyframe is a struct copy, so every edited key has to be
	/// written back with MoveKey at its index.
	/// </summary>
	public virtual void SetLinear(float currenttime)
	{
		for (int i = 0; i < this.xtranscurve.keys.Length; i++)
		{
			Keyframe keyframe = this.xtranscurve.keys[i];
			if (keyframe.time == currenttime)
			{
				if (i > 0)
				{
					// The neighbouring keys' facing tangents are zeroed as well, so both segments
					// next to the key start and end with zero slope.
					Keyframe previousKey = this.xtranscurve[i - 1];
					previousKey.outTangent = 0;
					this.xtranscurve.MoveKey(i - 1, previousKey);
				}
				Keyframe currentKey = this.xtranscurve[i];
				currentKey.inTangent = 0;
				currentKey.outTangent = 0;
				// tangentMode is set to a raw value of 2 without any named constant.
				currentKey.tangentMode = 2;
				this.xtranscurve.MoveKey(i, currentKey);
				// The check avoids reading past the last key when the key at currenttime is the
				// final one.
				if (i < this.xtranscurve.keys.Length - 1)
				{
					Keyframe nextKey = this.xtranscurve[i + 1];
					nextKey.inTangent = 0;
					this.xtranscurve.MoveKey(i + 1, nextKey);
				}
			}
		}
	}

	/// <summary>
	/// Times must match exactly as floats. Within each group the y and z curves are removed at the
	/// x curve's index, which relies on the three curves always holding the same key times in the
	/// same order.
	/// </summary>
	public virtual void DeleteKey(float removekeytime)
	{
		for (int i = 0; i < this.xrotcurve.keys.Length; i++)
		{
			Keyframe keyframe = this.xrotcurve.keys[i];
			if (keyframe.time == removekeytime)
			{
				// Rotation, Blender rotation and Maya rotation are keyed together in Start, SetKey
				// and MoveKey, so they share indices.
				this.xrotcurve.RemoveKey(i);
				this.yrotcurve.RemoveKey(i);
				this.zrotcurve.RemoveKey(i);
				this.blenderEulerX.RemoveKey(i);
				this.blenderEulerY.RemoveKey(i);
				this.blenderEulerZ.RemoveKey(i);
				this.mayaRotX.RemoveKey(i);
				this.mayaRotY.RemoveKey(i);
				this.mayaRotZ.RemoveKey(i);
			}
		}
		// The translation, Blender translation, Maya translation and scale curves are searched
		// separately because they can hold different key times, for example on Normal joints,
		// which never key xtranscurve.
		for (int j = 0; j < this.xtranscurve.keys.Length; j++)
		{
			Keyframe keyframe = this.xtranscurve.keys[j];
			if (keyframe.time == removekeytime)
			{
				this.xtranscurve.RemoveKey(j);
				this.ytranscurve.RemoveKey(j);
				this.ztranscurve.RemoveKey(j);
			}
		}
		for (int k = 0; k < this.blenderTransX.keys.Length; k++)
		{
			Keyframe keyframe = this.blenderTransX.keys[k];
			if (keyframe.time == removekeytime)
			{
				this.blenderTransX.RemoveKey(k);
				this.blenderTransY.RemoveKey(k);
				this.blenderTransZ.RemoveKey(k);
			}
		}
		for (int m = 0; m < this.mayaTransX.keys.Length; m++)
		{
			Keyframe keyframe = this.mayaTransX.keys[m];
			if (keyframe.time == removekeytime)
			{
				this.mayaTransX.RemoveKey(m);
				this.mayaTransY.RemoveKey(m);
				this.mayaTransZ.RemoveKey(m);
			}
		}
		for (int l = 0; l < this.scalexcurve.keys.Length; l++)
		{
			Keyframe keyframe = this.scalexcurve.keys[l];
			if (keyframe.time == removekeytime)
			{
				this.scalexcurve.RemoveKey(l);
				this.scaleycurve.RemoveKey(l);
				this.scalezcurve.RemoveKey(l);
			}
		}
	}

	public virtual void MoveKey(float starttime, float endtime)
	{
		// A key is moved by copying the value sampled at starttime to endtime, then removing every
		// key at starttime. A key already at endtime is replaced; a move to the same time changes
		// nothing. The scale and Maya translation curves are not copied but still lose their keys
		// at starttime in DeleteKey.
		if (starttime == endtime) return;
		// AnimationCurve.AddKey refuses to add a key at a time that is already keyed, so the
		// destination is cleared first.
		this.DeleteKey(endtime);
		this.xtranscurve.AddKey(endtime, this.xtranscurve.Evaluate(starttime));
		this.ytranscurve.AddKey(endtime, this.ytranscurve.Evaluate(starttime));
		this.ztranscurve.AddKey(endtime, this.ztranscurve.Evaluate(starttime));
		this.xrotcurve.AddKey(endtime, this.xrotcurve.Evaluate(starttime));
		this.yrotcurve.AddKey(endtime, this.yrotcurve.Evaluate(starttime));
		this.zrotcurve.AddKey(endtime, this.zrotcurve.Evaluate(starttime));
		this.blenderEulerX.AddKey(endtime, this.blenderEulerX.Evaluate(starttime));
		this.blenderEulerY.AddKey(endtime, this.blenderEulerY.Evaluate(starttime));
		this.blenderEulerZ.AddKey(endtime, this.blenderEulerZ.Evaluate(starttime));
		this.mayaRotX.AddKey(endtime, this.mayaRotX.Evaluate(starttime));
		this.mayaRotY.AddKey(endtime, this.mayaRotY.Evaluate(starttime));
		this.mayaRotZ.AddKey(endtime, this.mayaRotZ.Evaluate(starttime));
		this.blenderTransX.AddKey(endtime, this.blenderTransX.Evaluate(starttime));
		this.blenderTransY.AddKey(endtime, this.blenderTransY.Evaluate(starttime));
		this.blenderTransZ.AddKey(endtime, this.blenderTransZ.Evaluate(starttime));
		// The source keys are removed only after the copies are added; removing them first would
		// make Evaluate interpolate without them.
		this.DeleteKey(starttime);
	}

	/// <summary>
	/// Each entry is a frame number, converted to seconds with frametime. Example: frame 12 with
	/// frametime 0.04 gives 0.48. After deletion both selection arrays are cleared.
	/// </summary>
	public virtual void DeleteSelectedKeys()
	{
		for (int i = 0; i < this.selectedkeys.length; i++)
		{
			float keyTime = RuntimeServices.UnboxSingle(this.selectedkeys[i]);
			keyTime *= this.guiscript.frametime;
			this.DeleteKey(keyTime);
		}
		this.selectedkeys = new Array();
		this.selectedkeystime = new Array();
	}

	public virtual void MoveSelectedKeys(int moveoffset)
	{
		// Rounding the start time to a whole frame keeps a small float error from shifting the
		// destination away from a frame boundary.
		for (int i = 0; i < this.selectedkeystime.length; i++)
		{
			float startTime = RuntimeServices.UnboxSingle(this.selectedkeystime[i]);
			// moveoffset is in frames. Example: (12 + 3) * 0.04 = 0.6.
			float endTime = (Mathf.Round(startTime / this.guiscript.frametime) + moveoffset) * this.guiscript.frametime;
			this.MoveKey(startTime, endTime);
		}
	}

	/// <summary>
	/// Compares the boxed entries using the runtime's dynamic equality. An empty selection returns
	/// false, and the loop runs to the end without stopping at the first match.
	/// </summary>
	public virtual bool IsKeySelectedAtIndex(int index)
	{
		bool selected = false;
		for (int i = 0; i < this.selectedkeys.length; i++)
			if (RuntimeServices.EqualityOperator(this.selectedkeys[i], index))
				selected = true;
		return selected;
	}

	/// <summary>
	/// Same test as IsKeySelectedAtIndex, except each entry is unboxed to an int before it is
	/// compared.
	/// </summary>
	public virtual bool IsKeySelectedKeyAtTime(int index)
	{
		bool selected = false;
		for (int i = 0; i < this.selectedkeys.length; i++)
		{
			int selectedIndex = RuntimeServices.UnboxInt32(this.selectedkeys[i]);
			if (selectedIndex == index)
				selected = true;
		}
		return selected;
	}

	public virtual void ResetSelectedKeys()
	{
		this.selectedkeys = new Array();
		this.selectedkeystime = new Array();
	}

	/// <summary>
	/// Looks only at xrotcurve and xtranscurve; a key that exists only in the Blender or Maya
	/// translation curves is not reported.
	/// </summary>
	public virtual bool IsKeyAtTime(float keytime)
	{
		bool found = false;
		for (int i = 0; i < this.xrotcurve.keys.Length; i++)
		{
			Keyframe keyframe = this.xrotcurve.keys[i];
			if (keyframe.time == keytime)
				found = true;
		}
		for (int j = 0; j < this.xtranscurve.keys.Length; j++)
		{
			Keyframe keyframe = this.xtranscurve.keys[j];
			if (keyframe.time == keytime)
				found = true;
		}
		return found;
	}

	/// <summary>
	/// Only the keytype "tx" (xtranscurve) is handled; any other value does nothing. The key is
	/// removed and then added again with the new tangents, and AddKey puts it back in time order.
	/// </summary>
	public virtual void SetTangentsForKeyAtTime(string keytype, float keytime, float intangent, float outtangent)
	{
		if (keytype == "tx")
		{
			for (int i = 0; i < this.xtranscurve.keys.Length; i++)
			{
				Keyframe keyframe = this.xtranscurve.keys[i];
				if (keyframe.time == keytime)
				{
					keyframe.inTangent = intangent;
					keyframe.outTangent = outtangent;
					this.xtranscurve.RemoveKey(i);
					this.xtranscurve.AddKey(keyframe);
				}
			}
		}
	}

	/// <summary>
	/// Copies world position and world Euler angles, not local values.
	/// </summary>
	public virtual void CopyPose()
	{
		this.copyTransX = this.transform.position.x;
		this.copyTransY = this.transform.position.y;
		this.copyTransZ = this.transform.position.z;
		this.copyRotX = this.transform.eulerAngles.x;
		this.copyRotY = this.transform.eulerAngles.y;
		this.copyRotZ = this.transform.eulerAngles.z;
	}

	/// <summary>
	/// An IK joint gets the copied position, plus the copied rotation if IKCanRotate is set; a
	/// Normal joint gets only the rotation. In either case the result is keyed at the current play
	/// time.
	/// </summary>
	public virtual void PastePose()
	{
		if (this.jointtype == "IK")
		{
			Vector3 position = this.transform.position;
			position.x = this.copyTransX;
			this.transform.position = position;
			position = this.transform.position;
			position.y = this.copyTransY;
			this.transform.position = position;
			position = this.transform.position;
			position.z = this.copyTransZ;
			this.transform.position = position;
			if (this.IKCanRotate)
			{
				Vector3 angles = this.transform.eulerAngles;
				angles.x = this.copyRotX;
				this.transform.eulerAngles = angles;
				angles = this.transform.eulerAngles;
				angles.y = this.copyRotY;
				this.transform.eulerAngles = angles;
				angles = this.transform.eulerAngles;
				angles.z = this.copyRotZ;
				this.transform.eulerAngles = angles;
			}
		}
		if (this.jointtype == "Normal")
		{
			Vector3 angles = this.transform.eulerAngles;
			angles.x = this.copyRotX;
			this.transform.eulerAngles = angles;
			angles = this.transform.eulerAngles;
			angles.y = this.copyRotY;
			this.transform.eulerAngles = angles;
			angles = this.transform.eulerAngles;
			angles.z = this.copyRotZ;
			this.transform.eulerAngles = angles;
		}
		this.SetKey(this.guiscript.playtime);
	}

	/// <summary>
	/// Rotation is always driven from the curves, and position only for IK joints, so a Normal
	/// joint's position is left to its parent. The values go through iTween's update calls with a
	/// time argument of 0.
	/// </summary>
	public virtual void Animate(float time)
	{
		float rotX = this.xrotcurve.Evaluate(time);
		float rotY = this.yrotcurve.Evaluate(time);
		float rotZ = this.zrotcurve.Evaluate(time);
		iTween.RotateUpdate(this.gameObject, new Vector3(rotX, rotY, rotZ), 0);
		if (this.jointtype == "IK")
		{
			float transX = this.xtranscurve.Evaluate(time);
			float transY = this.ytranscurve.Evaluate(time);
			float transZ = this.ztranscurve.Evaluate(time);
			iTween.MoveUpdate(this.gameObject, new Vector3(transX, transY, transZ), 0);
		}
	}

	/// <summary>
	/// Reads the curves exactly as Animate does; it is a separate entry point for scrubbing the
	/// timeline.
	/// </summary>
	public virtual void UpdateForScrubbing(float time)
	{
		float rotX = this.xrotcurve.Evaluate(time);
		float rotY = this.yrotcurve.Evaluate(time);
		float rotZ = this.zrotcurve.Evaluate(time);
		iTween.RotateUpdate(this.gameObject, new Vector3(rotX, rotY, rotZ), 0);
		if (this.jointtype == "IK")
		{
			float transX = this.xtranscurve.Evaluate(time);
			float transY = this.ytranscurve.Evaluate(time);
			float transZ = this.ztranscurve.Evaluate(time);
			iTween.MoveUpdate(this.gameObject, new Vector3(transX, transY, transZ), 0);
		}
	}

	/// <summary>
	/// Puts back the Start pose: rotation for every joint, and world position as well for IK
	/// joints. No keys are changed.
	/// </summary>
	public virtual void ResetPositions()
	{
		Vector3 angles = this.transform.eulerAngles;
		angles.x = this.xrot;
		this.transform.eulerAngles = angles;
		angles = this.transform.eulerAngles;
		angles.y = this.yrot;
		this.transform.eulerAngles = angles;
		angles = this.transform.eulerAngles;
		angles.z = this.zrot;
		this.transform.eulerAngles = angles;
		if (this.jointtype == "IK")
		{
			Vector3 position = this.transform.position;
			position.x = this.xtrans;
			this.transform.position = position;
			position = this.transform.position;
			position.y = this.ytrans;
			this.transform.position = position;
			position = this.transform.position;
			position.z = this.ztrans;
			this.transform.position = position;
		}
	}

	/// <summary>
	/// True when the camera's world z is less than the joint's. Example: camera at z -10 and joint
	/// at z 0 gives true.
	/// </summary>
	public virtual bool IsCameraBehind()
	{
		bool behind = false;
		Transform cameraTransform = Camera.main.transform;
		if (!(cameraTransform.position.z >= this.transform.position.z))
			behind = true;
		return behind;
	}

	/// <summary>
	/// Position is recorded only for IK joints, because UndoPose restores position only for them.
	/// </summary>
	public virtual void RecordUndoPositions()
	{
		this.lastRotX = this.transform.eulerAngles.x;
		this.lastRotY = this.transform.eulerAngles.y;
		this.lastRotZ = this.transform.eulerAngles.z;
		if (this.jointtype == "IK")
		{
			this.lastTransX = this.transform.position.x;
			this.lastTransY = this.transform.position.y;
			this.lastTransZ = this.transform.position.z;
		}
	}

	/// <summary>
	/// Restores the snapshot from RecordUndoPositions and then removes the key at lastKeyTime,
	/// which is the one the last SetKey wrote.
	/// </summary>
	public virtual void UndoPose()
	{
		if (this.jointtype == "Normal")
		{
			Vector3 angles = this.transform.eulerAngles;
			angles.x = this.lastRotX;
			this.transform.eulerAngles = angles;
			angles = this.transform.eulerAngles;
			angles.y = this.lastRotY;
			this.transform.eulerAngles = angles;
			angles = this.transform.eulerAngles;
			angles.z = this.lastRotZ;
			this.transform.eulerAngles = angles;
		}
		if (this.jointtype == "IK")
		{
			Vector3 position = this.transform.position;
			position.x = this.lastTransX;
			this.transform.position = position;
			position = this.transform.position;
			position.y = this.lastTransY;
			this.transform.position = position;
			position = this.transform.position;
			position.z = this.lastTransZ;
			this.transform.position = position;
			if (this.IKCanRotate)
			{
				Vector3 angles = this.transform.eulerAngles;
				angles.x = this.lastRotX;
				this.transform.eulerAngles = angles;
				angles = this.transform.eulerAngles;
				angles.y = this.lastRotY;
				this.transform.eulerAngles = angles;
				angles = this.transform.eulerAngles;
				angles.z = this.lastRotZ;
				this.transform.eulerAngles = angles;
			}
		}
		this.DeleteKey(this.lastKeyTime);
	}

	public virtual void Main()
	{
	}
}
