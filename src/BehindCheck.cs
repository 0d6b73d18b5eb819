/*
 * Each GUI pass, tests whether the main camera sits behind this object's forward direction and
 * shows the true or false result as an on-screen label.
 */
using UnityEngine;

[System.Serializable]
public class BehindCheck : MonoBehaviour
{
	public bool isbehind;
	public float thepos;
	
	public virtual void Start ()
	{
	}
	
	public virtual void OnGUI ()
	{
		thepos = IsCameraBehind();
		
		if(thepos >=0)
			isbehind = false;
		else
			isbehind = true;
		
		GUI.Label( new Rect(Screen.width/2,300,100,60),"BEHIND=" + isbehind);
	}

	public virtual float IsCameraBehind() {
		Transform camtransform = Camera.main.transform;
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Vector3 toOther = camtransform.position - transform.position;
		if(Vector3.Dot (forward, toOther) < 0)
		{
			isbehind = true;
			Debug.Log("IS BEHIND!!!!!!!");
		}
		
		// For example, forward (0,0,1) and a camera offset of (0,0,-2) give -2, so the camera is
		// behind.
		return Vector3.Dot (forward, toOther);
	}
	
	public virtual void Main ()
	{
	}
}
