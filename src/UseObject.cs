/*
 * Handles clicks on an object the player must be next to, in one of two modes. With activateObject
 * off, it checks that the object currently selected in the level manager's static state matches
 * objectNumberRequiered and, on a match, asks the manager to delete objectNumber; a mismatch plays
 * a one-shot sound. With activateObject on, it fires evento through ActivateObject. playerIn is
 * set by UseObjectTrigger on a child object.
 */
using UnityEngine;

public class UseObject : MonoBehaviour
{
    /// <summary>
    /// Number the selected object must have for the use to succeed.
    /// </summary>
    public int objectNumberRequiered;
    MarManager managerMar;
    CelManager managerCel;
    BarManager managerBar;
    FabManager managerFab;
    SkinManager managerSkin;

    /// <summary>
    /// Public and written by the child trigger; every action below requires it to be true.
    /// </summary>
    public bool playerIn;
    public int objectNumber;
    public bool activateObject;
    public string evento;

    private Texture2D cursorTexture;
    private Texture2D cursorTexture2;
    private CursorMode cursorMode = CursorMode.Auto;
    private Vector2 hotSpot = Vector2.zero;
    bool isIn;

    // Use this for initialization
    void Start()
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
            case "Skin":
                managerSkin = SkinManager.managerLevel;
                break;
        }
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
    /// Restores the normal pointer if disabled while hovered.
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
        if (!activateObject)
        {
            bool objectClicked;
            int objectNumberClicked;

            switch (HeiManager.levelName)
            {
                case "Mar":
                    // objectBeenClicked and objectClicked are static on each manager class, so
                    // they are read from the type, not from the cached instance.
                    objectClicked = MarManager.objectBeenClicked;
                    objectNumberClicked = MarManager.objectClicked;
                    break;
                case "Cel":
                    objectClicked = CelManager.objectBeenClicked;
                    objectNumberClicked = CelManager.objectClicked;
                    break;
                case "Bar":
                    objectClicked = BarManager.objectBeenClicked;
                    objectNumberClicked = BarManager.objectClicked;
                    break;
                case "Fab":
                    objectClicked = FabManager.objectBeenClicked;
                    objectNumberClicked = FabManager.objectClicked;
                    break;
                default:
                    objectClicked = false;
                    // An unknown level gets no selection and -1, so the branches below do nothing
                    // there.
                    objectNumberClicked = -1;
                    break;
            }
            if (playerIn)
            {
                // With nothing selected, the click does nothing at all.
                if (objectClicked)
                {
                    // Example: objectNumberRequiered 4 with selected object 4 calls DeleteObject
                    // with objectNumber, which may differ from 4; selected object 2 plays the
                    // mismatch sound.
                    if (objectNumberClicked == objectNumberRequiered)
                    {
                        switch (HeiManager.levelName)
                        {
                            case "Mar":
                                managerMar.DeleteObject(objectNumber);
                                break;
                            case "Cel":
                                managerCel.DeleteObject(objectNumber);
                                break;
                            case "Bar":
                                managerBar.DeleteObject(objectNumber);
                                break;
                            case "Fab":
                                // FabManager's DeleteObject takes two extra flags, passed here as
                                // true and false.
                                managerFab.DeleteObject(objectNumber, true, false);
                                break;
                        }
                    }
                    else
                    {
                        AudioMar.myAudio.PlayOneShotSound(11);
                    }
                }
            }
        }
        else
        {
            // In activate mode only proximity matters, and the Skin level is handled here as well.
            if (playerIn)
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
                    case "Skin":
                        managerSkin.ActivateObject(evento);
                        break;
                }               
            }
        }
    }
}
