using UnityEngine;

/// <summary>
/// Marks an object as an inventory item. While this component is disabled the item can be neither
/// chopped nor picked up.
/// </summary>
public class UI_Item : MonoBehaviour
{
    /// <summary>
    /// Index of this item's prefab in UI_ItemsList.allItems.
    /// </summary>
    public int itemID;
    /// <summary>
    /// A movable item becomes physics-driven again when it is placed.
    /// </summary>
    public bool isMovable;
    public GameObject inv;

    void Awake()
    {
        inv = GameObject.Find("Ultimate Inventory Pro");
    }
}
