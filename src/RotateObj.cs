using UnityEngine;

public class RotateObj : MonoBehaviour
{
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // The spin is a fixed 10 degrees per frame, so its speed depends on frame rate.
        transform.Rotate(new Vector3(0,0,10));
    }
}
