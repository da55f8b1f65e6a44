/*
 * Reports a click on a numbered square to the current level's manager through ClickedSquare,
 * swapping the cursor while the mouse is over the square.
 */
using UnityEngine;

public class SquareClicked : MonoBehaviour
{

    /// <summary>
    /// Sent as is to ClickedSquare; what the number means is decided by the manager.
    /// </summary>
    public int squareNumber;
    MarManager managerMar;
    CelManager managerCel;
    BarManager managerBar;
    FabManager managerFab;
    private Texture2D cursorTexture;
    private Texture2D cursorTexture2;
    private CursorMode cursorMode = CursorMode.Auto;
    private Vector2 hotSpot = Vector2.zero;
    bool isIn;

    // Use this for initialization
    void Start()
    {
        // Pointer is the normal cursor and Pointer2 the hover cursor, both loaded from a Resources
        // folder.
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
    /// Restores the normal pointer if disabled while hovered, since OnMouseExit will not run.
    /// </summary>
    private void OnDisable()
    {
        if (isIn)
        {
            Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
        }
    }

    /// <summary>
    /// No playerIn check is made, so the click counts wherever the player stands; an unknown level
    /// name makes it a no-op.
    /// </summary>
    private void OnMouseDown()
    {
        switch (HeiManager.levelName)
        {
            case "Mar":
                managerMar.ClickedSquare(squareNumber);
                break;
            case "Cel":
                managerCel.ClickedSquare(squareNumber);
                break;
            case "Bar":
                managerBar.ClickedSquare(squareNumber);
                break;
            case "Fab":
                managerFab.ClickedSquare(squareNumber);
                break;
        }
    }
}
