/*
 * Activates this object's first child on the first click only. It shows the Pointer2 cursor while
 * hovered and Pointer otherwise, and restores Pointer if the object is disabled mid-hover.
 */
using UnityEngine;

public class OnPistaClicked : MonoBehaviour
{
    bool opened;
    
    private Texture2D cursorTexture;
    private Texture2D cursorTexture2;
    private CursorMode cursorMode = CursorMode.Auto;
    private Vector2 hotSpot = Vector2.zero;
    private bool isIn;
    void Start()
    {
        cursorTexture = Resources.Load("Pointer") as Texture2D;
        cursorTexture2 = Resources.Load("Pointer2") as Texture2D;
    }

    private void OnMouseDown()
    {
        if (!opened)
        {
            // opened is only ever set here, so later clicks do nothing even if the child is hidden
            // again.
            opened = true;
            transform.GetChild(0).gameObject.SetActive(true);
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

    private void OnDisable()
    {
        if (isIn)
        {
            Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
        }
    }
}
