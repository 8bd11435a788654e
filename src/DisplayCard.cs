/*
 * Pulses a card's scale while playing: Play records a start time, Update shrinks the scale saved
 * in Awake by up to 0.1 on each axis, and Stop restores that scale.
 */
using UnityEngine;

public class DisplayCard : MonoBehaviour
{

    /// <summary>
    /// Set by GameManager.Draw to the 1..52 id of the card this renderer shows.
    /// </summary>
    public int cardId;

    Vector3 originalScale;
    float startTime;
    float amplitude;
    int speed;
    bool isPlay;

    void Awake()
    {
        amplitude = 0.1f;
        speed = 2;
        originalScale = transform.localScale;
    }

    void Update()
    {
        if(isPlay)
        {
            // |sin(2t)| repeats every pi/2 seconds (about 1.57 s); about 0.785 s after Play each
            // axis is at its smallest, 0.1 below the original.
            transform.localScale = originalScale - Vector3.one*Mathf.Abs(amplitude*(Mathf.Sin(speed*(Time.time-startTime))));
        }
    }

    public void Play()
    {
        isPlay = true;
        startTime = Time.time;
    }

    public void Stop()
    {
        isPlay = false;
        transform.localScale = originalScale;
    }
}
