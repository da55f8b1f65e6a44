/*
 * Shows one of five screen objects chosen by HeiManager.imageNum and leaves on clicks. The first
 * left click only saves PlayerPrefs. The second loads scene 2 from the start screen, or scene 0
 * from any of the others.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour
{
    public GameObject startScreen;
    public GameObject celScreen;
    public GameObject barScreen;
    public GameObject fabScreen;
    public GameObject endScreen;
    bool clicked;
    void Start()
    {
        if (HeiManager.audioOff)
        {
            // Only the AudioSource that FindObjectOfType returns is muted; other sources keep
            // playing.
            FindObjectOfType<AudioSource>().mute = true;
        }
        // A value outside 0 to 4 activates no screen, and the click switch below then loads
        // nothing.
        switch (HeiManager.imageNum)
        {
            case 0:
                startScreen.SetActive(true);
                break;
            case 1:
                celScreen.SetActive(true);
                break;
            case 2:
                barScreen.SetActive(true);
                break;
            case 3:
                fabScreen.SetActive(true);
                break;
            case 4:
                endScreen.SetActive(true);
                break;
        }
    }
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (clicked)
            {
                switch (HeiManager.imageNum)
                {
                    case 0:
                        ChangeScene.Change(2);
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        ChangeScene.Change(0);
                        break;
                }
            }
            else
            {
                clicked = true;
                PlayerPrefs.Save();
            }
        }
    }
}
