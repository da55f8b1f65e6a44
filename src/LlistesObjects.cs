using UnityEngine;

/// <summary>
/// On each level's "Objectes" prefab: the item sprites by item id, plain and selected.
/// </summary>
public class LlistesObjects : MonoBehaviour
{
    public Sprite[] objectCaught;
    public Sprite[] lightenObject;
}
