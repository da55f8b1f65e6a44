using UnityEngine;

/// <summary>
/// A key of the bar's code lock popup.
/// </summary>
public class CodeCasino : MonoBehaviour
{
    /// <summary>
    /// Turns true when the keys pressed end with the lock's code; read by the bar manager.
    /// </summary>
    public static bool codeDone;
    /// <summary>
    /// The keys pressed so far, shared by every key of the lock.
    /// </summary>
    static string keysPressed;
    public string key;
    public string code;

    void Awake()
    {
        codeDone = false;
        keysPressed = "";
    }

    private void OnMouseDown()
    {
        keysPressed += key;
        if (!codeDone && keysPressed.EndsWith(code))
        {
            codeDone = true;
            BarManager.managerLevel.ActivateObject("codeDone");
        }
    }
}
