using UnityEngine;

/// <summary>
/// Every item prefab of the game; an item's itemID is its index in allItems.
/// </summary>
public class UI_ItemsList : MonoBehaviour
{
    public GameObject[] allItems;
}
