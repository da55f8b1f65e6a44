/*
 * Routes a click on a pause-menu button to one PauseScript action chosen by its flags, and swaps
 * the cursor while the button is hovered.
 */
using UnityEngine;

public class ButtonPause : MonoBehaviour {
    public PauseScript pauseScript;
    public bool isClose, isIdea, isExit, isSave;
    private Texture2D cursorTexture;
    private Texture2D cursorTexture2;
    private CursorMode cursorMode = CursorMode.Auto;
    private Vector2 hotSpot = Vector2.zero;
    bool isIn;
    // Use this for initialization
    void Start () {
        cursorTexture = Resources.Load("Pointer") as Texture2D;
        cursorTexture2 = Resources.Load("Pointer2") as Texture2D;
    }

    /// <summary>
    /// The flags are tested in a fixed order, so when several are set only the first wins: isClose,
    /// then isIdea, isExit and isSave; with none set the click calls ReturnMenu.
    /// </summary>
    private void OnMouseDown()
    {
        if (isClose)
        {
            pauseScript.CloseMenu();
        }
        else if (isIdea)
        {
            pauseScript.IdeaTime();
        }
        else if (isExit)
        {
            pauseScript.ExitGame();
        }
        else if (isSave)
        {
            pauseScript.SaveData();
        }
        else
        {
            pauseScript.ReturnMenu();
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
    /// Restores the normal pointer when disabled under the mouse, since no OnMouseExit follows.
    /// </summary>
    private void OnDisable()
    {
        if (isIn)
        {
            Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
        }
    }
}
