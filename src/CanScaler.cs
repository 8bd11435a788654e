/*
 * Sets the match-width-or-height blend of every listed CanvasScaler from the screen's
 * width-to-height ratio, in Awake and again in Start, and keeps the blend in a static field other
 * code can read.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanScaler : MonoBehaviour
{
    public CanvasScaler[] canScalers;
    Vector2 aspectRange;
    public static float scalarVal;

    void Awake()
    {
        aspectRange = new Vector2(1.707f, 2.055f);
        // InverseLerp clamps to 0..1: a 16:9 screen (about 1.778) gives about 0.2, while 1.707 or
        // narrower gives 0 and 2.055 or wider gives 1.
        scalarVal = Mathf.InverseLerp(aspectRange.x, aspectRange.y, (Screen.width * 1f) / Screen.height);
        for (int i = 0; i < canScalers.Length; i++)
        {
            canScalers[i].matchWidthOrHeight = scalarVal;
        }
    }

    public void Start()
    {
        // Start reuses the aspectRange set in Awake, so Awake must run first.
        scalarVal = Mathf.InverseLerp(aspectRange.x, aspectRange.y, (Screen.width * 1f) / Screen.height);
        for (int i = 0; i < canScalers.Length; i++)
        {
            canScalers[i].matchWidthOrHeight = scalarVal;
        }
    }
}
