/*
 * Passes its stepNumber to TutoManager.NextStep when a Player-tagged collider enters its trigger
 * (if isTrigger is set) or when it is clicked (if isClicker is set). Both flags may be set at
 * once.
 */
using UnityEngine;

public class TutoButton : MonoBehaviour
{
    TutoManager manager;
    public int stepNumber;
    public bool isTrigger;
    public bool isClicker;
    void Start()
    {
        manager = TutoManager.managerLevel;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player" && isTrigger)
        {
            manager.NextStep(stepNumber);
        }
    }

    private void OnMouseDown()
    {
        if (isClicker)
        {
            manager.NextStep(stepNumber);
        }
    }
}
