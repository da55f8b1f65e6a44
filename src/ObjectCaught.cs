/*
 * Lets the player pick up a scene object by clicking it while inside its trigger area, provided
 * the current level's manager still has room. Awake caches the manager for HeiManager.levelName.
 * The click reads that manager's count and limit, and a successful pick-up reports objectNumber
 * through either ObjectCaught or MultipleObjectCaught and then deactivates the object. playerIn is
 * written from outside by ObjectCaughtTrigger on a child object.
 */
using UnityEngine;

public class ObjectCaught : MonoBehaviour
{
    public int objectNumber;

    MarManager managerMar;
    CelManager managerCel;
    BarManager managerBar;
    FabManager managerFab;

    [HideInInspector]
    public bool playerIn;
    public bool multipleObject;
    /// <summary>
    /// Reference to this same component, read on click to test whether it is enabled.
    /// </summary>
    ObjectCaught thisScript;

    private Texture2D cursorTexture;
    private Texture2D cursorTexture2;
    private CursorMode cursorMode = CursorMode.Auto;
    private Vector2 hotSpot = Vector2.zero;
    bool isIn;

    // Use this for initialization
    void Awake()
    {
        cursorTexture = Resources.Load("Pointer") as Texture2D;
        cursorTexture2 = Resources.Load("Pointer2") as Texture2D;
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
        playerIn = false;
        thisScript = GetComponent<ObjectCaught>();
    }

    private void OnMouseEnter()
    {
        Cursor.SetCursor(cursorTexture2, hotSpot, cursorMode);
        isIn = true;
    }

    private void OnMouseExit()
    {
        Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
        isIn = false;
    }

    /// <summary>
    /// Restores the normal pointer if disabled while hovered, for example right after a pick-up
    /// deactivates the object.
    /// </summary>
    private void OnDisable()
    {
        if (isIn)
        {
            Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
        }
    }

    private void OnMouseDown()
    {
        // This check lets a disabled component ignore clicks.
        if (thisScript.enabled)
        {
            int caughtObjects;
            int maxObjects;

            // Reads the count and limit from the active level's manager; an unknown level gets 0
            // and 0, which makes the test below fail, so nothing is caught.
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


            // Example: with numberOfObjects 3 and maxNumber 3 the click is ignored and the object
            // stays; with 2 of 3 it is caught.
            if (playerIn && caughtObjects < maxObjects)
            {
                // multipleObject picks which manager method receives objectNumber; the capacity
                // test above applies to both.
                if (!multipleObject)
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

                // Deactivating removes the object from play and fires OnDisable, which restores
                // the cursor if it is still hovered.
                gameObject.SetActive(false);
            }
        }
    }
}
