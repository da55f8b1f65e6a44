using UnityEngine;

/// <summary>
/// The bar level's cat: while on, it follows the Player.
/// </summary>
public class GatoMovement : MonoBehaviour
{
    /// <summary>
    /// Static so the bar manager can switch it without a reference; off on every Awake.
    /// </summary>
    public static bool isOn;
    public float speed;
    /// <summary>
    /// How close to Hei the cat stops.
    /// </summary>
    public float distance;
    Transform hei;

    void Awake()
    {
        isOn = false;
        hei = GameObject.FindGameObjectWithTag("Player").transform;
    }

    void Update()
    {
        if (isOn && Vector3.Distance(transform.position, hei.position) > distance)
        {
            transform.position = Vector3.MoveTowards(transform.position, hei.position, speed * Time.deltaTime);
        }
    }
}
