/*
 * Raises this sprite's sorting order by 20 while a Player-tagged collider is inside its trigger,
 * so it draws above sprites ordered below the raised value. It optionally does the same for the
 * otherObject sprites, and on exit puts back the stored base values.
 */
using UnityEngine;

public class ObjectsLayer : MonoBehaviour
{
    SpriteRenderer mySprite;
    int initialLayer;
    public bool moveAnotherObject;
    public SpriteRenderer[] otherObject;
    /// <summary>
    /// Needs one entry per otherObject at the same index, or the loops throw. These base values
    /// come from the Inspector and are not read from the renderers.
    /// </summary>
    public int[] initialLayerOthers;
    void Awake()
    {
        mySprite = GetComponent<SpriteRenderer>();
        // Stored once, so an order of 3 becomes 23 on enter and 3 on exit however many times the
        // Player enters.
        initialLayer = mySprite.sortingOrder;
    }

    void Update()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "Player")
        {
            mySprite.sortingOrder = initialLayer + 20;
            if (moveAnotherObject)
            {
                for (int i = 0; i < otherObject.Length; i++)
                {
                    otherObject[i].sortingOrder = initialLayerOthers[i] + 20;
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            mySprite.sortingOrder = initialLayer;
            if (moveAnotherObject)
            {
                for (int i = 0; i < otherObject.Length; i++)
                {
                    otherObject[i].sortingOrder = initialLayerOthers[i];
                }
            }
        }
    }
}
