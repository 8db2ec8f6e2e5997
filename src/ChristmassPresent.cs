/*
 * Adds a random number of randomly chosen items to the inventory, then removes the present.
 */
using UnityEngine;

public class ChristmassPresent : MonoBehaviour
{

    public int minQuantity;
    public int maxQuantity;
    public GameObject[] itemsList;
    private UI_Inventory _ui_inventory;

    // Start is called before the first frame update
    void Start()
    {
        _ui_inventory = FindObjectOfType<UI_Inventory>();
    }

    public void GetPresent()
    {
        // Int Range excludes its upper bound, so the +1 includes maxQuantity: min 1 and max 3 give
        // 1 to 3.
        int quantity = UnityEngine.Random.Range(minQuantity, maxQuantity + 1);
        for (int i = 0; i < quantity; i++)
        {
            _ui_inventory.PickupItem(itemsList[UnityEngine.Random.Range(0, itemsList.Length)]);
        }
        Destroy(gameObject);
    }

}
