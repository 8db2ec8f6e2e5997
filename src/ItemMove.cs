/*
 * Moves an item along its local -z axis at one unit per second. Touching a Hook or Stop trigger
 * puts it into the inventory its UI_Item references. Touching a Border sends it back to a random
 * point with x in [-45, 45] and z in [35, 45].
 */
using UnityEngine;

public class ItemMove : MonoBehaviour
{
    float x = 45f;
    float y = -0.04f;
    float z = 45f;
    Vector3 movementDirection = Vector3.back;


    private void Update()
    {
        transform.Translate(movementDirection * Time.deltaTime);
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Hook" || other.tag == "Stop")
        {
            NewItem();
        }
        else if (other.tag == "Border")
        {
            transform.position = new Vector3(Random.Range(-x, x), y, Random.Range(z-10, z));
        }
    }
    void NewItem()
    {
        GetComponent<UI_Item>().inv.GetComponent<UI_Inventory>().PickupItem(gameObject);
    }
}
