using UnityEngine;

/// <summary>
/// A tele's screen in the sea level: shows only its child named as MarManager.TVstate.
/// </summary>
public class TVstates : MonoBehaviour
{
    void OnEnable()
    {
        ShowState();
    }

    void ShowState()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject screen = transform.GetChild(i).gameObject;
            screen.SetActive(screen.name == MarManager.TVstate);
        }
    }

    /// <summary>
    /// Refreshes every tele in the scene after TVstate changes.
    /// </summary>
    public static void ChangeScreen()
    {
        foreach (TVstates tele in FindObjectsOfType<TVstates>())
        {
            tele.ShowState();
        }
    }
}
