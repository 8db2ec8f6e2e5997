/*
 * On start, finds the scene's UI_Inventory and passes each entry of item to PickupItem quantity
 * times, in item order. For example, two items with quantity 3 make six calls.
 */
using UnityEngine;

public class ResourceGiver : MonoBehaviour
{
    public GameObject[] item;
    public int quantity;
    private UI_Inventory inventory;
    // Start is called before the first frame update
    void Start()
    {
        inventory = FindObjectOfType<UI_Inventory>();

        GiveResources();
    }

    public void GiveResources()
    {
        for (int i = 0; i < item.Length; i++)
        {
            for (int j = 0; j < quantity; j++)
            {
                inventory.PickupItem(item[i]);
            }
        }
    }
}
