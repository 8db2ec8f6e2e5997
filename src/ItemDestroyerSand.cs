/*
 * Destroys any object carrying a UI_Item component that collides with this one.
 */
using UnityEngine;

public class ItemDestroyerSand : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.GetComponent<UI_Item>())
        {
            Destroy(collision.collider.gameObject);
        }
    }
}
