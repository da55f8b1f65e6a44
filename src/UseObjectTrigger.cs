using UnityEngine;

/// <summary>
/// Child trigger for UseObject: flags the player in range and toggles the pause button's first
/// child.
/// </summary>
public class UseObjectTrigger : MonoBehaviour
{
    UseObject parentScript;
    GameObject pauseButton;
    bool isIn;

    // Use this for initialization
    void Awake()
    {
        parentScript = transform.parent.GetComponent<UseObject>();
        pauseButton = GameObject.FindGameObjectWithTag("Pause");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            parentScript.playerIn = true;
            // Unlike the other triggers, a scene without a "Pause"-tagged object is tolerated
            // here.
            if (pauseButton != null)
            {
                pauseButton.transform.GetChild(0).gameObject.SetActive(true);
            }
            isIn = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            parentScript.playerIn = false;
            if (pauseButton != null)
            {
                pauseButton.transform.GetChild(0).gameObject.SetActive(false);
            }
            isIn = false;
        }
    }

    /// <summary>
    /// Clears the parent's playerIn and hides the pause button child if disabled while the player
    /// is inside, since no exit event will follow.
    /// </summary>
    private void OnDisable()
    {
        if (isIn)
        {
            parentScript.playerIn = false;
        }
        if (isIn && pauseButton != null)
        {
            pauseButton.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
