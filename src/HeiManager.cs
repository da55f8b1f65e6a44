using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One in every scene, first: holds the values every scene reads, and reads the saved ones back
/// from PlayerPrefs on each scene load.
/// </summary>
public class HeiManager : MonoBehaviour
{
    public static string levelName;
    public static bool audioOff;
    /// <summary>
    /// The story screen to show: 0 start, 1 cel, 2 bar, 3 fab, 4 end.
    /// </summary>
    public static int imageNum;

    public static bool levelMarDone, levelCelDone, levelBarDone, levelFabDone;
    public static bool restartMar, restartCel, restartBar, restartFab;
    public static int skinNumber;
    /// <summary>
    /// Language of the tutorial texts: "cat", "esp" or "eng".
    /// </summary>
    public static string tutoIdioma;

    void Awake()
    {
        // The level managers and the scene scripts switch on the scene's name.
        levelName = SceneManager.GetActiveScene().name;

        levelMarDone = PlayerPrefs.GetInt("levelMarDone") == 1;
        levelCelDone = PlayerPrefs.GetInt("levelCelDone") == 1;
        levelBarDone = PlayerPrefs.GetInt("levelBarDone") == 1;
        levelFabDone = PlayerPrefs.GetInt("levelFabDone") == 1;

        restartMar = PlayerPrefs.GetInt("restartMar") == 1;
        restartCel = PlayerPrefs.GetInt("restartCel") == 1;
        restartBar = PlayerPrefs.GetInt("restartBar") == 1;
        restartFab = PlayerPrefs.GetInt("restartFab") == 1;

        skinNumber = PlayerPrefs.GetInt("SkinNumber");

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Catalan:
                tutoIdioma = "cat";
                break;
            case SystemLanguage.Spanish:
                tutoIdioma = "esp";
                break;
            default:
                tutoIdioma = "eng";
                break;
        }
    }
}
