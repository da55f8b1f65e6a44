/*
 * Toggles the in-level pause menu from a click on its own collider and carries out the menu
 * actions that ButtonPause calls: close, save, exit and the idea screen. Pausing stops the music,
 * shows the menu, sets Time.timeScale to 0 and clears heiOn on the current level manager's
 * heiScript; CloseMenu reverses each of these steps. paused records which of the two states is
 * showing, and Start caches the one manager matching HeiManager.levelName.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {
    public GameObject menu;
    /// <summary>
    /// True while the menu is open; the next click on this object closes it instead of pausing
    /// again.
    /// </summary>
    bool paused;
    MarManager managerMar;
    CelManager managerCel;
    BarManager managerBar;
    FabManager managerFab;

    public GameObject saveButton, ideaButton, exitButton, ideaScreen;
    private Texture2D cursorTexture;
    private Texture2D cursorTexture2;
    private CursorMode cursorMode = CursorMode.Auto;
    private Vector2 hotSpot = Vector2.zero;
    bool isIn;

    // Use this for initialization
    void Start () {
        cursorTexture = Resources.Load("Pointer") as Texture2D;
        cursorTexture2 = Resources.Load("Pointer2") as Texture2D;
        paused = false;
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

    private void OnDisable()
    {
        if (isIn)
        {
            Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
        }
    }

    private void OnMouseDown()
    {
        if (!paused)
        {
            AudioMar.myAudio.audioSourceMusic.Pause();
            AudioMar.myAudio.PlayOneShotSound(2);
            // ReturnMenu first resets the menu to its button view and hides the idea page for the
            // current scenariNumber, so the menu opens on the buttons.
            ReturnMenu();
            paused = true;
            menu.SetActive(true);
            // With timeScale 0, Time.deltaTime is 0, so movement scaled by it, as in NewPosition,
            // halts until CloseMenu sets it back to 1.
            Time.timeScale = 0;
            switch (HeiManager.levelName)
            {
                case "Mar":
                    managerMar.heiScript.heiOn = false;
                    break;
                case "Cel":
                    managerCel.heiScript.heiOn = false;
                    break;
                case "Bar":
                    managerBar.heiScript.heiOn = false;
                    break;
                case "Fab":
                    managerFab.heiScript.heiOn = false;
                    break;
            }
        }
        else
        {
            CloseMenu();
        }
    }

    public void CloseMenu()
    {
        AudioMar.myAudio.PlayOneShotSound(3);
        AudioMar.myAudio.audioSourceMusic.Play();
        // ReturnMenu plays its own sound as well, so closing plays two one-shot sounds, as pausing
        // does.
        ReturnMenu();
        paused = false;
        menu.SetActive(false);
        Time.timeScale = 1;
        switch (HeiManager.levelName)
        {
            case "Mar":
                managerMar.heiScript.heiOn = true;
                break;
            case "Cel":
                managerCel.heiScript.heiOn = true;
                break;
            case "Bar":
                managerBar.heiScript.heiOn = true;
                break;
            case "Fab":
                managerFab.heiScript.heiOn = true;
                break;
        }
    }

    public void SaveData()
    {
        print("saved data");
        AudioMar.myAudio.PlayOneShotSound(9);
        // Writes PlayerPrefs to disk; this method saves nothing else.
        PlayerPrefs.Save();
    }
    public void ExitGame()
    {
        // timeScale is a global setting, so it is restored before leaving; otherwise it would stay
        // 0 in the next scene.
        paused = false;
        Time.timeScale = 1;
        ChangeScene.Change(0);
    }

    public void IdeaTime()
    {
        // scenariNumber picks which child of the idea screen's first child is shown; it must be a
        // valid child index, and an unknown level shows child 0.
        int ideaNumber;
        switch (HeiManager.levelName)
        {
            case "Mar":
                ideaNumber = managerMar.scenariNumber;
                break;
            case "Cel":
                ideaNumber = managerCel.scenariNumber;
                break;
            case "Bar":
                ideaNumber = managerBar.scenariNumber;
                break;
            case "Fab":
                ideaNumber = managerFab.scenariNumber;
                break;
            default:
                ideaNumber = 0;
                break;
        }
        AudioMar.myAudio.PlayOneShotSound(1);
        ideaScreen.transform.GetChild(0).GetChild(ideaNumber).gameObject.SetActive(true);
        // The three buttons are hidden while the idea page is up; ReturnMenu shows them again and
        // hides the page.
        saveButton.SetActive(false);
        ideaButton.SetActive(false);
        exitButton.SetActive(false);
        ideaScreen.SetActive(true);
    }
    public void ReturnMenu()
    {
        int ideaNumber;
        switch (HeiManager.levelName)
        {
            case "Mar":
                ideaNumber = managerMar.scenariNumber;
                break;
            case "Cel":
                ideaNumber = managerCel.scenariNumber;
                break;
            case "Bar":
                ideaNumber = managerBar.scenariNumber;
                break;
            case "Fab":
                ideaNumber = managerFab.scenariNumber;
                break;
            default:
                ideaNumber = 0;
                break;
        }
        AudioMar.myAudio.PlayOneShotSound(1);
        ideaScreen.transform.GetChild(0).GetChild(ideaNumber).gameObject.SetActive(false);
        saveButton.SetActive(true);
        ideaButton.SetActive(true);
        exitButton.SetActive(true);
        ideaScreen.SetActive(false);
    }
}
