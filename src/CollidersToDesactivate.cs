/*
 * Turns a set of 2D colliders off and back on together: the circle, edge and box colliders
 * assigned in the Inspector, plus the BoxCollider2D on the object tagged Player.
 * DesactivateColliders and ActivateColliders touch exactly the same colliders, and each sets them
 * all to one state whatever they were before.
 */
using UnityEngine;

public class CollidersToDesactivate : MonoBehaviour
{
    public CircleCollider2D[] circleColliders;
    public EdgeCollider2D[] edgeColliders;
    public BoxCollider2D[] boxColliders;

    private BoxCollider2D heiCollider;
    void Awake()
    {
        // The Player object must exist and carry a BoxCollider2D when Awake runs. The reference is
        // cached once, so a missing tag or component makes this line throw and leaves later calls
        // failing on heiCollider.
        heiCollider = GameObject.FindGameObjectWithTag("Player").GetComponent<BoxCollider2D>();
    }

    public void DesactivateColliders()
    {
        for(int i = 0; i < circleColliders.Length; i++)
        {
            circleColliders[i].enabled = false;
        }
        for (int i = 0; i < edgeColliders.Length; i++)
        {
            edgeColliders[i].enabled = false;
        }
        for (int i = 0; i < boxColliders.Length; i++)
        {
            boxColliders[i].enabled = false;
        }

        heiCollider.enabled = false;
    }

    public void ActivateColliders()
    {
        for (int i = 0; i < circleColliders.Length; i++)
        {
            circleColliders[i].enabled = true;
        }
        for (int i = 0; i < edgeColliders.Length; i++)
        {
            edgeColliders[i].enabled = true;
        }
        for (int i = 0; i < boxColliders.Length; i++)
        {
            boxColliders[i].enabled = true;
        }

        heiCollider.enabled = true;
    }
}
