/*
 * Closes a popup when its close control is clicked, handing the popup and the isMinigame flag to
 * the current level's manager, which does the actual closing. Besides the four play levels, it
 * also handles the "Skin" level through SkinManager.
 */
using UnityEngine;

public class PopupClose : MonoBehaviour {
    public GameObject popup;
    MarManager managerMar;
    CelManager managerCel;
    BarManager managerBar;
    FabManager managerFab;
    SkinManager managerSkin;
    /// <summary>
    /// Passed through unchanged to ClosePopup; its effect depends on the manager.
    /// </summary>
    public bool isMinigame;
    private Texture2D cursorTexture;
    private Texture2D cursorTexture2;
    private CursorMode cursorMode = CursorMode.Auto;
    private Vector2 hotSpot = Vector2.zero;
    bool isIn;


    // Use this for initialization
    void Start () {
        // Resources.Load returns null for a missing texture, and SetCursor with null falls back to
        // the system cursor.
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

    private void OnMouseDown()
    {
        // The sound plays before dispatch, so it is heard even when the level name matches no case
        // and nothing closes.
        AudioMar.myAudio.PlayOneShotSound(3);
        switch (HeiManager.levelName)
        {
            case "Mar":
                managerMar.ClosePopup(popup, isMinigame);
                break;
            case "Cel":
                managerCel.ClosePopup(popup, isMinigame);
                break;
            case "Bar":
                managerBar.ClosePopup(popup, isMinigame);
                break;
            case "Fab":
                managerFab.ClosePopup(popup, isMinigame);
                break;
            case "Skin":
                managerSkin.ClosePopup(popup, isMinigame);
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
    /// Restores the normal pointer if the control is disabled while hovered, since no OnMouseExit
    /// would do it.
    /// </summary>
    private void OnDisable()
    {
        if (isIn)
        {
            Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
        }
    }
}
