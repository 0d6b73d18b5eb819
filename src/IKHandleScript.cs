/*
 * Turns this object into a mouse-draggable handle whose world position is stored as keys on three
 * per-axis curves and played back by time. Start stores the starting position as the key at time
 * 0. Update drags the handle in its own X/Y plane. SetKey adds keys from the current position, and
 * Animate and UpdateForScrubbing read the curves back and pass the point to iTween.
 */
using UnityEngine;


[System.Serializable]
public class IKHandleScript : MonoBehaviour
{
	
	public string handlename;
	public bool canrotate;
	
	public float xtrans;
	public float ytrans;
	public float ztrans;
	
	public float offsetx;
	public float offsety;
	public float offsetz;
	
	public float xrot;
	public float yrot;
	public float zrot;
	
	public float lastxrot;
	public float lastyrot;
	public float lastzrot;
	
	public AnimationCurve xtranscurve;
	public AnimationCurve ytranscurve;
	public AnimationCurve ztranscurve;
	
	public GUIScript guiscript;
	public GameObject selectindicator;
	public int transmodecount;
	
	public float horizontalSpeed;
	public float verticalSpeed;
	public float xspeed;
	
	public float h; 
	public float v;
	public float z;
	
	public Rect camerarect;
	public bool dragging;
	
	public AnimationCurve xrotcurve;
	public AnimationCurve yrotcurve;
	public AnimationCurve zrotcurve;
	
	// Use this for initialization
	public virtual void Start ()
	{
		// Needs a GUIScript on the main camera, because Update reads its playmode.
		guiscript = (GUIScript)Camera.mainCamera.	GetComponent("GUIScript");
		// Drag area in screen pixels with a bottom-left origin, like Input.mousePosition. It
		// starts at x 200 and y 30, so it reaches past the right edge.
		camerarect = new Rect(200,30, Screen.width,Screen.height - 150);
		selectindicator = GameObject.FindWithTag("SelectIndicator");		
		horizontalSpeed = 1.0f;
		verticalSpeed = 1.0f;
		dragging = false;
		transmodecount = 0;
		
		xtrans = transform.position.x;
		ytrans = transform.position.y;
		ztrans = transform.position.z;
		
		offsetx = transform.position.x - transform.parent.transform.position.x;
		offsety = transform.position.y - transform.parent.transform.position.y;
		offsetz = transform.position.z - transform.parent.transform.position.z;
		
		xtranscurve.AddKey(0.0f,xtrans);
		ytranscurve.AddKey(0.0f,ytrans);
		ztranscurve.AddKey(0.0f,ztrans);
		
		xrot = transform.eulerAngles.x;
		yrot = transform.eulerAngles.y;
		zrot = transform.eulerAngles.z;
		
		lastxrot = transform.eulerAngles.x;
		lastyrot = transform.eulerAngles.y;
		lastzrot = transform.eulerAngles.z;
		
		// Replaces the time-0 keys just added with the same position, through SetKey's
		// remove-then-add.
		SetKey(0);
		
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{	
		// Space toggles transmodecount between 0 and 1, and only 0 allows dragging.
		if(Input.GetKeyUp(KeyCode.Space))
		{
			transmodecount ++;
			
			if(transmodecount>1)
			transmodecount = 0;
		}
		
		RaycastHit hit = new RaycastHit();
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);				
        // Reset every frame, so a drag only continues while the ray still hits this handle's
        // collider.
        string selectedhandle = null;
		if(Input.GetMouseButton(0))
		{
			if(Physics.Raycast(ray, out hit))
			{
				if(hit.transform==transform)
				{
					selectindicator.transform.position = transform.position;
					
					selectedhandle = handlename;
					
				}					
			}
			
			
			if(guiscript.playmode=="Normal")
			{
					
				if(selectedhandle == handlename&&camerarect.Contains (Input.mousePosition)&&transmodecount==0)
				{
					// Moves along the handle's local axes, so an axis reading of 10 gives 0.3
					// units.
					h = 0.03f * Input.GetAxis("Mouse X");
					transform.Translate(h, 0, 0);
				
					v = 0.03f * Input.GetAxis("Mouse Y");			
					transform.Translate(0, v, 0);
					
					dragging = true;
					
					selectindicator.transform.position = transform.position;
					
				}
				
			}
			
		}
	}
	
	public virtual void SetKey (float keytime)
	{
		Debug.Log("KEY SET");
		// A key already at this time is removed first, so the new position replaces it.
		for (int i = xtranscurve.length - 1; i >= 0; i--)
			if (xtranscurve[i].time == keytime)
			{
				// Removing the same index from all three curves assumes they hold keys at matching
				// times. That holds while keys are only added in threes, here and in Start.
				xtranscurve.RemoveKey(i);
				ytranscurve.RemoveKey(i);
				ztranscurve.RemoveKey(i);
			}
		xtranscurve.AddKey(keytime, transform.position.x);
		ytranscurve.AddKey(keytime, transform.position.y);
		ztranscurve.AddKey(keytime, transform.position.z);
	}
	
	public virtual void Animate (float time)
	{
		// Between keys each axis is interpolated along its curve, so playback moves from one set
		// pose to the next.
		float x = xtranscurve.Evaluate(time);
		float y = ytranscurve.Evaluate(time);
		float z = ztranscurve.Evaluate(time);
		
		iTween.MoveUpdate(gameObject, new Vector3(x,y,z),0);
	}
	
	
	/// <summary>
	/// Evaluates exactly as Animate does.
	/// </summary>
	public virtual void UpdateForScrubbing (float time)
	{
		float x = xtranscurve.Evaluate(time);
		float y = ytranscurve.Evaluate(time);
		float z = ztranscurve.Evaluate(time);
		
		iTween.MoveUpdate(gameObject, new Vector3(x,y,z),0);
		
		
	}
	
	public virtual void ResetPositions ()
	{
		iTween.MoveUpdate(gameObject, new Vector3(transform.position.x,transform.position.y,transform.position.z),0);
	}
	
	public virtual void Main ()
	{
	}
}
