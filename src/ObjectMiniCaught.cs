/*
 * Collects or uses an object as soon as the player's collider enters its trigger, with no click
 * involved. Start caches the manager for HeiManager.levelName. On entry, a usable object fires its
 * evento through ActivateObject; any other object reports objectNumber as caught. After any player
 * entry the object deactivates itself, unless its evento is "trueno7".
 */
using UnityEngine;

public class ObjectMiniCaught : MonoBehaviour
{
    /// <summary>
    /// Passed to the manager as the caught object's number; ignored when isUsable is set.
    /// </summary>
    public int objectNumber;
    MarManager managerMar;
    CelManager managerCel;
    BarManager managerBar;
    FabManager managerFab;

    public bool multipleObject;
    public bool isUsable;
    public string evento;

    // Use this for initialization
    void Start()
    {
        switch (HeiManager.levelName)
        {
            case "Mar":
                managerMar = MarManager.managerLevel;
                break;
            case "Cel":
                managerCel = CelManager.managerLevel;
                break;
            case "Bar":
                managerBar = BarManager.managerLevel;
                break;
            case "Fab":
                managerFab = FabManager.managerLevel;
                break;
        }

    }

    /// <summary>
    /// Unity calls this when a collider enters this object's 2D trigger; no playerIn flag is
    /// checked, so proximity alone is enough.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        int caughtObjects;
        int maxObjects;

        // Count and limit are read for every collider that enters, player or not; an unknown level
        // gets 0 and 0.
        switch (HeiManager.levelName)
        {
            case "Mar":
                caughtObjects = managerMar.numberOfObjects;
                maxObjects = managerMar.maxNumber;
                break;
            case "Cel":
                caughtObjects = managerCel.numberOfObjects;
                maxObjects = managerCel.maxNumber;
                break;
            case "Bar":
                caughtObjects = managerBar.numberOfObjects;
                maxObjects = managerBar.maxNumber;
                break;
            case "Fab":
                caughtObjects = managerFab.numberOfObjects;
                maxObjects = managerFab.maxNumber;
                break;
            default:
                caughtObjects = 0;
                maxObjects = 0;
                break;

        }

        // Only colliders tagged Player act; other entries leave the object untouched.
        if (collision.tag == "Player")
        {
            // A usable object skips the capacity test entirely and only reports evento.
            if (isUsable)
            {
                switch (HeiManager.levelName)
                {
                    case "Mar":
                        managerMar.ActivateObject(evento);
                        break;
                    case "Cel":
                        managerCel.ActivateObject(evento);
                        break;
                    case "Bar":
                        managerBar.ActivateObject(evento);
                        break;
                    case "Fab":
                        managerFab.ActivateObject(evento);
                        break;
                }
            }
            else
            {
                // Example: a single object with numberOfObjects 2 and maxNumber 3 takes this
                // branch and calls ObjectCaught(objectNumber).
                if (!multipleObject && caughtObjects < maxObjects)
                {
                    switch (HeiManager.levelName)
                    {
                        case "Mar":
                            managerMar.ObjectCaught(objectNumber);
                            break;
                        case "Cel":
                            managerCel.ObjectCaught(objectNumber);
                            break;
                        case "Bar":
                            managerBar.ObjectCaught(objectNumber);
                            break;
                        case "Fab":
                            managerFab.ObjectCaught(objectNumber);
                            break;
                    }
                }
                else
                {
                    switch (HeiManager.levelName)
                    {
                        case "Mar":
                            managerMar.MultipleObjectCaught(objectNumber);
                            break;
                        case "Cel":
                            managerCel.MultipleObjectCaught(objectNumber);
                            break;
                        case "Bar":
                            managerBar.MultipleObjectCaught(objectNumber);
                            break;
                        case "Fab":
                            managerFab.MultipleObjectCaught(objectNumber);
                            break;
                    }
                }
            }
            // An object whose evento is "trueno7" stays active, so it can fire again on the next
            // player entry; every other object is gone after one.
            if (evento != "trueno7")
            {
                gameObject.SetActive(false);
            }
        }
    }
}
