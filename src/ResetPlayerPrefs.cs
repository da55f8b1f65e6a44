/*
 * On click, calls RestartPlayerPrefs on the manager matching HeiManager.levelName, then writes
 * PlayerPrefs to disk.
 */
using UnityEngine;

public class ResetPlayerPrefs : MonoBehaviour
{
    private void OnMouseDown()
    {
        switch (HeiManager.levelName)
        {
            case "Mar":
                MarManager.RestartPlayerPrefs();

                break;
            case "Cel":
                CelManager.RestartPlayerPrefs();
                break;
            case "Bar":
                BarManager.RestartPlayerPrefs();
                break;
            case "Fab":
                FabManager.RestartPlayerPrefs();
                break;
            case "Skin":
                // Unlike the other cases, this goes through the instance held in the static
                // managerLevel.
                SkinManager.managerLevel.RestartPlayerPrefs();
                break;
            // Unrecognized level names reset nothing, but the Save below still runs.
            default:
                break;
        }
        
        PlayerPrefs.Save();
    }
}
