using UnityEngine;

/// <summary>
/// Child trigger for ObjectCaught: flags the player in range and toggles the pause button's first
/// child.
/// </summary>
public class ObjectCaughtTrigger : MonoBehaviour {
    ObjectCaught parentScript;
    GameObject pauseButton;
    bool isIn;

    // Use this for initialization
    void Awake()
    {
        // Expects an ObjectCaught component on the direct parent object.
        parentScript = transform.parent.GetComponent<ObjectCaught>();
        pauseButton = GameObject.FindGameObjectWithTag("Pause");
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            parentScript.playerIn = true;
            pauseButton.transform.GetChild(0).gameObject.SetActive(true);
            isIn = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            parentScript.playerIn = false;
            pauseButton.transform.GetChild(0).gameObject.SetActive(false);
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
            pauseButton.transform.GetChild(0).gameObject.SetActive(false);
        }
    }
}
