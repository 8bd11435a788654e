using UnityEngine;

public class CFX_Demo_Translate : MonoBehaviour
{

    public Vector3 direction = Vector3.up;
    public float speed = 30.0f;

	void Update ()
    {
        // Moves speed units per second along direction while enabled.
        transform.position = transform.position + direction * speed * Time.deltaTime;
	}
}
