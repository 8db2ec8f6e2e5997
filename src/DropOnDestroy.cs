using System;
using UnityEngine;

/// <summary>
/// Gives loot to the inventory when this object is destroyed, for example by the axe.
/// </summary>
public class DropOnDestroy : MonoBehaviour
{
    [Serializable]
    public struct Loot
    {
        public GameObject item;
        public int quantity;
    }

    [SerializeField] private Loot[] _loot;

    // UI
    private UI_Inventory _uiInventory;

    // Start is called before the first frame update
    private void Start()
    {
        _uiInventory = FindObjectOfType<UI_Inventory>();
    }

    /// <summary>
    /// Also runs when the scene unloads; loot is given only while the scene stays loaded.
    /// </summary>
    private void OnDestroy()
    {
        Debug.Log("Palm Destroyed");
        if (!gameObject.scene.isLoaded) return;

        for (int i = 0; i < _loot.Length; i++)
        {
            // Gives between 1 and quantity of each item, with the integer upper bound excluded.
            for (int j = UnityEngine.Random.Range(1, _loot[i].quantity + 1); j > 0; j--)
            {
                _uiInventory.PickupItem(_loot[i].item);
            }
        }
    }
}
