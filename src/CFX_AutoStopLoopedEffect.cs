/*
 * Stops the particle effect and any CFX_Demo_Translate movement once effectDuration seconds pass
 * after each enable.
 */
using UnityEngine;

[RequireComponent (typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    public float effectDuration = 2.5f;
    float safetyTimer;

    void OnEnable()
    {
        safetyTimer = effectDuration;    
    }

    void Update()
    {
        // Once the timer drops to zero or below this block is skipped, so the stop runs once per
        // enable.
        if (safetyTimer > 0)
        {
            safetyTimer -= Time.deltaTime;

            if (safetyTimer <= 0)
            {
                //Stop Particle System
                GetComponent<ParticleSystem>().Stop(true);

                CFX_Demo_Translate translator = gameObject.GetComponent<CFX_Demo_Translate>(); 
                if (translator != null)
                {   
                    //Stop Projectile Movement
                    translator.enabled = false;
                }
            }
        }
    }
}
