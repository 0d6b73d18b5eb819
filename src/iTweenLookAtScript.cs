/*
 * Each frame, iTween turns the target object to face this object's position, with a time value of
 * 0.
 */
using System;
using UnityEngine;

[System.Serializable]
public class iTweenLookAtScript : MonoBehaviour
{
    public GameObject target;

    public iTweenLookAtScript()
    {
    }

    public void Start()
    {
    }

    // Update is called once per frame
    public void Update()
    {
        iTween.LookUpdate(target, this.transform.position, 0);
    }
}
