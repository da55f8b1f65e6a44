using UnityEngine;

/// <summary>
/// Walks Hei (the object tagged "Player") to the clicked point, facing the walk, and draws him
/// with the worn skin.
/// </summary>
public class HeiMovement : MonoBehaviour
{
    [HideInInspector]
    public bool heiOn;
    [HideInInspector]
    public bool moveOn;
    public static int skinNumber;

    public float speed;
    /// <summary>
    /// Facing sprites in the order up, down (also called front), left, right.
    /// </summary>
    public Sprite[] heiSprites;
    /// <summary>
    /// The tint of each skin, by skin number.
    /// </summary>
    public Color[] skinColors;

    SpriteRenderer heiSprite;
    Vector3 target;

    void Awake()
    {
        heiSprite = GetComponent<SpriteRenderer>();
        skinNumber = HeiManager.skinNumber;
        ChangeColor();
    }

    void Update()
    {
        // An object or a room change took the click, or a popup holds Hei: he stays.
        if (!TakeMoveHei() || !heiOn)
        {
            moveOn = false;
        }
        else if (Input.GetMouseButtonDown(0))
        {
            target = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            target.z = transform.position.z;
            Vector3 walk = target - transform.position;
            if (System.Math.Abs(walk.x) >= System.Math.Abs(walk.y))
            {
                ChangeSprite(walk.x < 0 ? "left" : "right");
            }
            else
            {
                ChangeSprite(walk.y < 0 ? "down" : "up");
            }
            moveOn = true;
        }

        if (moveOn)
        {
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            if (transform.position == target)
            {
                moveOn = false;
            }
        }
    }

    /// <summary>
    /// Reads the level's moveHei and sets it back to true; false means the click was taken.
    /// </summary>
    bool TakeMoveHei()
    {
        bool moveHei;
        switch (HeiManager.levelName)
        {
            case "Mar":
                moveHei = MarManager.moveHei;
                MarManager.moveHei = true;
                break;
            case "Cel":
                moveHei = CelManager.moveHei;
                CelManager.moveHei = true;
                break;
            case "Bar":
                moveHei = BarManager.moveHei;
                BarManager.moveHei = true;
                break;
            case "Fab":
                moveHei = FabManager.moveHei;
                FabManager.moveHei = true;
                break;
            case "Skin":
                moveHei = SkinManager.moveHei;
                SkinManager.moveHei = true;
                break;
            default:
                moveHei = TutoManager.moveHei;
                TutoManager.moveHei = true;
                break;
        }
        return moveHei;
    }

    public void ChangeSprite(string direction)
    {
        switch (direction)
        {
            case "up":
                heiSprite.sprite = heiSprites[0];
                break;
            case "down":
            case "front":
                heiSprite.sprite = heiSprites[1];
                break;
            case "left":
                heiSprite.sprite = heiSprites[2];
                break;
            case "right":
                heiSprite.sprite = heiSprites[3];
                break;
        }
    }

    public void ChangeColor()
    {
        heiSprite.color = skinColors[skinNumber];
    }
}
