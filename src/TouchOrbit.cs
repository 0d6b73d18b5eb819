/*
 * Turns touch gestures into camera motion around a target object each frame, but only while the
 * GUI script's touch mode reads "orbit". One-finger drags change the yaw and pitch angles x and y,
 * a two-finger pinch changes distance, and three fingers slide the target itself. Distance is
 * clamped every frame. Whenever controlled is set, the angles and distance are rebuilt into a
 * rotation and a position relative to the target. Start must run first so guiscript is found on
 * the main camera.
 */
using System;
using UnityEngine;

[System.Serializable]
public class TouchOrbit : MonoBehaviour
{
    public float x;
    public float y;

    public float xSpeed;
    public float ySpeed;

    public float hMoveSpeed;
    public float vMoveSpeed;
    public float h;
    public float v;

    public GameObject target;

    public float pinchSpeed;

    public float distance;
    public float minimumDistance;
    public float maximumDistance;

    private Touch touch;
    private float lastDist;
    private float curDist;

    private Camera gameCamera;

    public GUIScript guiscript;

    public bool controlled;

    /// <summary>
    /// The camera starts 10 units from the target within a 5 to 100 range, and controlled starts
    /// true so the first Update already places the camera.
    /// </summary>
    public TouchOrbit()
    {
        distance = 10.0f;
        minimumDistance = 5.0f;
        maximumDistance = 100.0f;

        controlled = true;
    }

    public void Start()
    {
        gameCamera = Camera.mainCamera;

        guiscript = Camera.main.GetComponent("GUIScript") as GUIScript;
    }

    public void Update()
    {
        if (Input.touchCount == 1)
            if (Input.GetTouch(0).phase == TouchPhase.Moved
                && guiscript.touchmode == "orbit")
            {
                controlled = true;

                touch = Input.GetTouch(0);

                //Orbiting the camera: on a single detla movement of the touch
                //Change the x and y rotations of the camera relative to the GameObject with this script
                //attached to it.
                x += touch.deltaPosition.x * xSpeed * 0.02f;
                // x feeds yaw and y feeds pitch in the Euler call below; for example, with ySpeed
                // 120 a 10-pixel upward drag lowers y by 10 × 120 × 0.02 = 24.
                y -= touch.deltaPosition.y * ySpeed * 0.02f;
            }

        if (Input.touchCount == 2)
            if (Input.GetTouch(0).phase == TouchPhase.Moved || Input.GetTouch(1).phase == TouchPhase.Moved)
                if (guiscript.touchmode == "orbit")
                {
                    controlled = true;
                    Touch touchZero = Input.GetTouch(0);
                    Touch touchOne = Input.GetTouch(1);

                    curDist = Vector2.Distance(touchZero.position, touchOne.position);
                    // Finger spacing compared with the previous frame picks the sign: spreading
                    // adds to distance and pinching subtracts. For example, deltas (5,0) and
                    // (-5,0) with pinchSpeed 2 change distance by 10 × 2 / 10 = 2.
                    if (curDist > lastDist)
                    {
                        distance += Vector2.Distance(touchZero.deltaPosition, touchOne.deltaPosition) * this.pinchSpeed / 10;
                    }
                    else
                    {
                        distance -= Vector2.Distance(touchZero.deltaPosition, touchOne.deltaPosition) * this.pinchSpeed / 10;
                    }
                    // lastDist starts at 0, so the first two-finger frame always counts as
                    // spreading.
                    lastDist = curDist;
                }

        // The clamp runs on every frame whatever the gesture, so distance stays within the range
        // before it is used below.
        if (distance <= minimumDistance)
            distance = minimumDistance;

        if (distance >= maximumDistance)
            distance = maximumDistance;

        if (Input.touchCount == 3)
            if (Input.GetTouch(0).phase == TouchPhase.Moved
                && guiscript.touchmode == "orbit")
            {
                controlled = true;

                touch = Input.GetTouch(0);

                // Only the first touch's movement drives the pan, even though three fingers are
                // down.
                h = hMoveSpeed * touch.deltaPosition.x;
                v = vMoveSpeed * touch.deltaPosition.y;

                Vector3 diff = target.transform.position - this.transform.position;
                diff.Normalize();
                Vector3 cross = Vector3.Cross(this.transform.up, diff);

                // Translate moves along the target's own axes; the sign of the cross product's x
                // component decides whether h and v are applied as they are or negated.
                if (cross.x > 0)
                {
                    target.transform.Translate(h, 0, 0);
                    target.transform.Translate(0, 0, v);
                }
                else
                {
                    target.transform.Translate(-(h), 0, 0);
                    target.transform.Translate(0, 0, -(v));
                }
            }

        if (controlled == true)      
        {
            //Translating the camera: 
            //Using the angles that were calculated by orbiting the camera, calculate the resulting 
            //translation that should occur.
            Quaternion rotation = Quaternion.Euler(y, x, 0);
            // Rotating (0, 0, -distance) puts the camera distance units back along its own view
            // direction from the target, so it faces the target.
            Vector3 translation = rotation * new Vector3(0.0f, 0.0f, -distance);

            //Setting the new transform values of the camera.
            this.transform.rotation = rotation;
            // This runs after any pan in the same frame, so the camera follows the moved target at
            // once.
            this.transform.position = translation + target.transform.position;
        }
    }
}
