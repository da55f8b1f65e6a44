/*
 * Hides its own GameObject after initialTimer seconds, resetting the countdown so each later
 * enable waits the full time.
 */
using UnityEngine;

public class Petition : MonoBehaviour
{
    
    public float initialTimer;
    float timer;

    void Start()
    {
        timer = initialTimer;
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            timer = initialTimer;
            gameObject.SetActive(false);
        }
    }
}
