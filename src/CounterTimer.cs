/*
 * Plain countdown that UpdateTimer drains by Time.deltaTime on each call while start is true,
 * raising end once it reaches zero.
 */
using UnityEngine;

public class CounterTimer
{
    public float initialTimer;
    float timer;
    public bool start;
    public bool end;
    public void StartTimer()
    {
        start = true;
        end = false;
        // Each start reloads the full initialTimer; PauseTimer only stops draining.
        timer = initialTimer;
    }
    public void PauseTimer()
    {
        start = false;
    }

    public void UpdateTimer()
    {
        if (start)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                end = true;
                start = false;
            }
        }
    }
}
