/*
 * On start, spawns quantity copies of each prefab in movingItems with no rotation. Each copy lands
 * at a random point with x in [-45, 45], z in [35, 45] and height 0.2.
 */
using UnityEngine;

public class GeneratorItemsMove : MonoBehaviour
{
    [System.Serializable]
    struct MovingtItems
    {
        public GameObject item;
        public int quantity;
    }

    [SerializeField] private MovingtItems[] movingItems;
    /// <summary>
    /// ItemMove uses the same x and z band when an item reaches a border, with z - 10 as the near
    /// edge.
    /// </summary>
    private float x = 45f;
    private float y = 0.2f;
    private float z = 45f;
    void Start()
    {
        GenerateItems();
    }

    void GenerateItems()
    {
        for (int i = 0; i < movingItems.Length; i++)
        {
            for (int j = 0; j < movingItems[i].quantity; j++)
            {
                Instantiate(movingItems[i].item,
                    new Vector3(Random.Range(-x, x), y, Random.Range(z-10, z)),
                    Quaternion.identity);
            }
        }
    }
}
