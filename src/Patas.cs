/*
 * While isPlauing is true, cycles through this object's children, hiding the shown one and showing
 * the next after every 0.2 seconds of counted time. After the last child it wraps back to the
 * first.
 */
using UnityEngine;

public class Patas : MonoBehaviour
{

    [HideInInspector]
    public bool isPlauing;
    int counter;
    int maxNumber;
    CounterTimer timer;
    void Awake()
    {
        timer = new CounterTimer();
        isPlauing = false;
        counter = 0;
        // Child count is cached here; with 3 children, counter runs 0, 1, 2, 0.
        maxNumber = transform.childCount;
        timer.initialTimer = 0.2f;
        timer.StartTimer();
    }

    void Update()
    {
        if (isPlauing)
        {
            timer.UpdateTimer();
            if (timer.end)
            {
                transform.GetChild(counter).gameObject.SetActive(false);
                counter ++;
                if(counter >= maxNumber)
                {
                    counter = 0;
                }
                transform.GetChild(counter).gameObject.SetActive(true);
                timer.StartTimer();
            }
        }
    }
}
