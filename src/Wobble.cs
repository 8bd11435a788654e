/*
 * Pulses the object's scale along a folded sine, growing or, with inverseBlob, shrinking by up to
 * amplitude. While enabled, it carries a child star prefab loaded from Resources. Setting restrict
 * stops the pulse, as the reward code does for its bonus button.
 */
using UnityEngine;

public class Wobble : MonoBehaviour
{
    private Vector3 originalScale;
    private float startTime;
    private float amplitude;
    public bool restrict;
    public bool inverseBlob;
    private int speed;
    GameObject starObj;
    GameObject star;
    private void Awake()
    {
        amplitude = 0.2f;
        speed = 4;
        originalScale = transform.localScale;
        starObj = (GameObject)Resources.Load("Prefabs/Star");
    }

    private void Update()
    {
        if (!restrict && inverseBlob)
        {
            // Mathf.Abs keeps the pulse one-directional. With amplitude 0.2 and speed 4, scale
            // swings between originalScale and 0.2 below it about every 0.785 seconds.
            transform.localScale = originalScale - Vector3.one * Mathf.Abs(amplitude * Mathf.Sin(speed * (Time.time - startTime)));
        }
        else if (!restrict)
        {
            transform.localScale = originalScale + Vector3.one * Mathf.Abs(amplitude * Mathf.Sin(speed * (Time.time - startTime)));
        }
        else
        {
            // Restricted objects get a scale of exactly one, not originalScale.
            transform.localScale = Vector3.one;
        }
    }
    private void OnEnable()
    {
        // Resetting startTime makes each enable begin the pulse at originalScale.
        startTime = Time.time;
        star = Instantiate(starObj, transform.position,Quaternion.identity);
        star.transform.SetParent(transform);
    }

    private void OnDisable()
    {
        transform.localScale = originalScale;
        // Each enable creates a new star, so destroying it here leaves one per enable cycle.
        Destroy(star);
    }
}
