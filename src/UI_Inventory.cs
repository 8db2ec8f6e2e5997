using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's inventory: counts the items picked up by their itemID and lists them, by item name and
/// count, on its panel.
/// </summary>
public class UI_Inventory : MonoBehaviour
{
    public GameObject panelInventory;
    public Text textItems;

    private Dictionary<int, int> _items = new Dictionary<int, int>();

    /// <summary>
    /// Adds one of the item. A scene object, such as a hooked item, leaves the world; a prefab handed
    /// in as loot stays untouched.
    /// </summary>
    public void PickupItem(GameObject item)
    {
        UI_Item uiItem = item.GetComponent<UI_Item>();
        if (!uiItem.enabled)
        {
            return;
        }

        int count;
        _items.TryGetValue(uiItem.itemID, out count);
        _items[uiItem.itemID] = count + 1;
        if (item.activeInHierarchy)
        {
            Destroy(item);
        }

        GameObject[] allItems = GetComponent<UI_ItemsList>().allItems;
        List<string> lines = new List<string>();
        foreach (KeyValuePair<int, int> pair in _items)
        {
            lines.Add(allItems[pair.Key].name + " x" + pair.Value);
        }
        textItems.text = string.Join("\n", lines);
    }

    public void ToggleInventoryPanel()
    {
        panelInventory.SetActive(!panelInventory.activeSelf);
    }
}
