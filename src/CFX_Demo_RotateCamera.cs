/*
 * Orbits the object around rotationCenter on the world up axis at speed degrees per second while
 * the shared static flag is set.
 */
using UnityEngine;

public class CFX_Demo_RotateCamera : MonoBehaviour
{

    public Transform rotationCenter;
    public float    speed = 30.0f;

	// Update is called once per frame
	void Update ()
    {
        if (CFX_Demo_RotateCamera.rotating)
            transform.RotateAround(rotationCenter.position, Vector3.up, speed * Time.deltaTime);	
	}

    public static bool rotating = true;
}
