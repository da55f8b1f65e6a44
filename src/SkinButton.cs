using UnityEngine;

/// <summary>
/// The button of a reward screen: closes it and wears the skin won.
/// </summary>
public class SkinButton : MonoBehaviour
{
    public int skinNum;

    private void OnMouseDown()
    {
        switch (HeiManager.levelName)
        {
            case "Mar":
                MarManager.managerLevel.ChangeSkin(skinNum);
                break;
            case "Cel":
                CelManager.managerLevel.ChangeSkin(skinNum);
                break;
            case "Bar":
                BarManager.managerLevel.ChangeSkin(skinNum);
                break;
            case "Fab":
                FabManager.managerLevel.ChangeSkin(skinNum);
                break;
        }
    }
}
