/*
 * Builds a three-key curve with values 0, 1 and 0 at times 0, 1 and 2, and logs the middle key's
 * in-tangent each frame. A button rewrites the in-tangents of the middle and last keys.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LinearKeyTest : MonoBehaviour
{
	public AnimationCurve xcurve;

	public virtual void Start()
	{
		xcurve.AddKey(0f, 0f);
		xcurve.AddKey(1f, 1f);
		xcurve.AddKey(2f, 0f);
	}

	public virtual void Update()
	{
		Debug.Log(xcurve[1].inTangent);
	}

	public virtual void OnGUI()
	{
		if (GUI.Button(new Rect(400f, 400f, 100f, 30f), "Linear"))
		{
			// Keyframe is a struct, so each edited copy is written back with MoveKey.
			Keyframe firstKey = xcurve[0];
			Keyframe middleKey = xcurve[1];
			middleKey.inTangent = Mathf.Lerp(firstKey.outTangent, middleKey.inTangent, 1f);
			xcurve.MoveKey(1, middleKey);
			Keyframe lastKey = xcurve[2];
			lastKey.inTangent = 0f;
			xcurve.MoveKey(2, lastKey);
		}
	}

	public virtual float ReturnLinear(float a, float b, float f)
	{
		float result = default(float);
		return result;
	}

	public virtual void Main()
	{
	}
}
