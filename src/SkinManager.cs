using UnityEngine;

/// <summary>
/// The skin room: shows the won skins and lets Hei wear one.
/// </summary>
public class SkinManager : MonoBehaviour
{
    public static SkinManager managerLevel;
    public static bool moveHei = true; // When false the click was taken and Hei stays

    /// <summary>
    /// The skin objects, by skin number; skin 0 is always there.
    /// </summary>
    public GameObject[] skins;

    /// <summary>
    /// Skin n is won when its key, saved by the level that gives it, is 1.
    /// </summary>
    static readonly string[] skinKeys =
    {
        "", "hasGelatto", "hasCargol", "hasTrident", "hasCohet", "hasGoku", "hasOcell",
        "hasGato", "hasSir", "hasDarks", "hasOsito", "hasGold", "hasPiña"
    };

    HeiMovement heiScript;

    void Awake()
    {
        managerLevel = GetComponent<SkinManager>();
        heiScript = GameObject.FindGameObjectWithTag("Player").GetComponent<HeiMovement>();
        // Hei walks the room, as in the levels.
        heiScript.heiOn = true;
        ShowSkins();
    }

    void ShowSkins()
    {
        for (int i = 1; i < skins.Length; i++)
        {
            skins[i].SetActive(PlayerPrefs.GetInt(skinKeys[i]) == 1);
        }
    }

    /// <summary>
    /// evento is the skin number; a skin not won plays sound 11.
    /// </summary>
    public void ActivateObject(string evento)
    {
        moveHei = false;
        int skinNum = int.Parse(evento);
        if (skinNum == 0 || PlayerPrefs.GetInt(skinKeys[skinNum]) == 1)
        {
            WearSkin(skinNum);
        }
        else
        {
            AudioMar.myAudio.PlayOneShotSound(11);
        }
    }

    /// <summary>
    /// Saved and applied as the level managers' ChangeSkin does.
    /// </summary>
    void WearSkin(int skinNum)
    {
        HeiManager.skinNumber = skinNum;
        PlayerPrefs.SetInt("SkinNumber", skinNum);
        HeiMovement.skinNumber = skinNum;
        heiScript.ChangeColor();
        heiScript.ChangeSprite("down");
    }

    public void ClosePopup(GameObject popup, bool restartMini)
    {
        popup.SetActive(false);
        if (restartMini)
        {
            HeiMiniMovement.RestartPosition();
        }
        AudioMar.myAudio.PlayOneShotSound(3);
    }

    /// <summary>
    /// Hei wears skin 0 again and the won skins are locked.
    /// </summary>
    public void RestartPlayerPrefs()
    {
        WearSkin(0);
        for (int i = 1; i < skinKeys.Length; i++)
        {
            PlayerPrefs.SetInt(skinKeys[i], 0);
        }
        ShowSkins();
    }
}
