/*
 * Logs a debug line when it touches a collider named wooden bucket.
 */
using UnityEngine;

public class CollectHook : MonoBehaviour
{
    void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.name == "wooden bucket")
        {
            Debug.Log("1");
        }
    }
}
