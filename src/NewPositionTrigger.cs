using UnityEngine;

/// <summary>
/// Child trigger that tells the parent NewPosition whether the player is in range and shows the
/// pause button's first child meanwhile.
/// </summary>
public class NewPositionTrigger : MonoBehaviour {
    NewPosition parentScript;
    GameObject pauseButton;
    bool isIn;

    // Use this for initialization
    void Awake()
    {
        // Expects a NewPosition component on the direct parent object.
        parentScript = transform.parent.GetComponent<NewPosition>();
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
    /// Clears the parent's playerIn and hides the pause button child if this trigger is disabled
    /// while the player is still inside, since no exit event will follow.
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
