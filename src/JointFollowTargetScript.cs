/*
 * Turns this object every frame so its forward axis points at the target, keeping world up.
 */
using UnityEngine;

[System.Serializable]
public class JointFollowTargetScript : MonoBehaviour
{
    public GameObject target;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.LookAt(target.transform, Vector3.up);
    }

    public virtual void Main()
    {
    }
}
