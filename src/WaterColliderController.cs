/*
 * Hands the player to a sea predator while the player is inside this trigger. Each physics step,
 * the shark follows and attacks if active; otherwise the whale does if active. On exit, the active
 * shark, or else the whale, picks a new random point.
 */
using UnityEngine;

public class WaterColliderController : MonoBehaviour {
    SharkMovement _shark;
    WhaleMovement _whale;

    void Start() {
        _shark = SharkMovement.Instance;
        _whale = WhaleMovement.Instance;
    }

    void OnTriggerStay(Collider other) {
        if (other.gameObject.CompareTag("Player")) {
            if (_shark.gameObject.activeSelf) {
                _shark.FollowPlayer(other.gameObject);
                _shark.AttackPlayer(other.gameObject);
            } else if (_whale.gameObject.activeSelf) {
                _whale.FollowPlayer(other.gameObject);
                _whale.AttackPlayer(other.gameObject);
            }
        }
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject.CompareTag("Player")) {
            if (_shark.gameObject.activeSelf) {
                _shark.RandomPointGenerator();
            } else {
                _whale.RandomPointGenerator();
            }
        }
    }
}
