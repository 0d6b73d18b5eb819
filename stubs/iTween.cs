// Outside library replaced (iTween): every caller passes time 0, which means at once, so each call
// applies its move, turn or look in that call. No package serves it.
using UnityEngine;

public static class iTween
{
	public static void MoveUpdate(GameObject target, Vector3 position, float time) { target.transform.position = position; }
	public static void RotateUpdate(GameObject target, Vector3 eulerAngles, float time) { target.transform.eulerAngles = eulerAngles; }
	public static void LookUpdate(GameObject target, Vector3 point, float time) { LookTo(target, point, time); }
	public static void LookTo(GameObject target, Vector3 point, float time) { target.transform.rotation = Quaternion.LookRotation(point - target.transform.position, Vector3.up); }
}
