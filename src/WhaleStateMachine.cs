/*
 * Switches the whale between alive and dead by toggling its movement, its collider and the scene's
 * water controller, with GeneratorEnemies running the respawn in between.
 */
using UnityEngine;

public class WhaleStateMachine : MonoBehaviour, IEnemy
{
    [SerializeField] private float _delayToRespawn = 10f;

    private WhaleAnimationController _whaleAnimationController;
    private WhaleMovement _whaleMovement;
    private WaterColliderController _waterColliderController;
    private Collider _collider;
    private GeneratorEnemies _generatorEnemies;

    // Start is called before the first frame update
    private void Start()
    {
        _whaleAnimationController = GetComponent<WhaleAnimationController>();
        _whaleMovement = GetComponent<WhaleMovement>();
        _waterColliderController = FindObjectOfType<WaterColliderController>();
        _collider = GetComponent<Collider>();
        _generatorEnemies = FindObjectOfType<GeneratorEnemies>();
        // After caching its references the whale hides, so it first appears when Respawn activates
        // it.
        gameObject.SetActive(false);
    }

    public void DieRespawn()
    {
        _whaleAnimationController.Die();
        _whaleMovement.enabled = false;
        // Turns off the first WaterColliderController found in the scene and its collider; Respawn
        // turns both back on.
        _waterColliderController.gameObject.GetComponent<Collider>().enabled = false;
        _waterColliderController.enabled = false;
        _collider.enabled = false;
        _generatorEnemies.RespawnProcess();
    }

    public void Respawn()
    {
        _whaleAnimationController.Swim();
        _whaleMovement.enabled = true;
        // The whale is placed on its new wander target, so on the next frame _targetDir is zero
        // and MoveToTarget picks another point.
        gameObject.transform.position = _whaleMovement.RandomPointGenerator();
        _collider.enabled = true;
        _waterColliderController.gameObject.GetComponent<Collider>().enabled = true;
        _waterColliderController.enabled = true;
        gameObject.SetActive(true);
    }
}
