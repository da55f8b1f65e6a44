/*
 * Loads the scene at build index sceneNumber when this object's collider is clicked, after playing
 * AudioMar sound index 1. It shows the Pointer2 cursor while the mouse is over the object and the
 * Pointer cursor after it leaves. The static Change loads any build index without needing an
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ChangeScene : MonoBehaviour
{
    public int sceneNumber;
    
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
        AudioMar.myAudio.PlayOneShotSound(1);
        SceneManager.LoadScene(sceneNumber);
    }

    public static void Change(int number)
    {
        SceneManager.LoadScene(number);
    }

    private void OnMouseEnter()
    {
        isIn = true;
        Cursor.SetCursor(cursorTexture2, hotSpot, cursorMode);
    }

    private void OnMouseExit()
    {
        isIn = false;
        Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
    }

    /// <summary>
    /// Restores Pointer if the object is disabled while hovered, so the Pointer2 cursor is not left
    /// showing.
    /// </summary>
    private void OnDisable()
    {
        if (isIn)
        {
            Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
        }
    }
}
