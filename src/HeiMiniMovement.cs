using UnityEngine;

/// <summary>
/// The minigame character in a popup: the arrow keys move it.
/// </summary>
public class HeiMiniMovement : MonoBehaviour
{
    public float speed;
    static HeiMiniMovement miniHei;
    Vector3 startPosition;

    void Awake()
    {
        miniHei = this;
        startPosition = transform.localPosition;
    }

    void Update()
    {
        Vector3 direction = Vector3.zero;
        if (Input.GetKey(KeyCode.UpArrow))
        {
            direction.y += 1;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            direction.y -= 1;
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            direction.x -= 1;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            direction.x += 1;
        }
        transform.localPosition = transform.localPosition + direction * (speed * Time.deltaTime);
    }

    /// <summary>
    /// Puts the character back where it started, when its popup closes.
    /// </summary>
    public static void RestartPosition()
    {
        if (miniHei != null)
        {
            miniHei.transform.localPosition = miniHei.startPosition;
        }
    }
}
