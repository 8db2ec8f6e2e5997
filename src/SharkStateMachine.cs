/*
 * Switches the shark between alive and dead by toggling its movement, its collider and the scene's
 * water controller, with GeneratorEnemies running the respawn in between.
 */
using UnityEngine;

public class SharkStateMachine : MonoBehaviour, IEnemy
{
    [SerializeField] private float _delayToRespawn = 10f;

    private SharkAnimationController _sharkAnimationController;
    private SharkMovement _sharkMovement;
    private WaterColliderController _waterColliderController;
    private Collider _collider;
    private GeneratorEnemies _generatorEnemies;

    // Start is called before the first frame update
    private void Start()
    {
        _sharkAnimationController = GetComponent<SharkAnimationController>();
        _sharkMovement = GetComponent<SharkMovement>();
        _waterColliderController = FindObjectOfType<WaterColliderController>();
        _collider = GetComponent<Collider>();
        _generatorEnemies = FindObjectOfType<GeneratorEnemies>();
        // After caching its references the shark hides, so it first appears when Respawn activates
        // it.
        gameObject.SetActive(false);
    }

    public void DieRespawn()
    {
        _sharkAnimationController.Die();
        _sharkMovement.enabled = false;
        // Turns off the first WaterColliderController found in the scene and its collider; Respawn
        // turns both back on.
        _waterColliderController.gameObject.GetComponent<Collider>().enabled = false;
        _waterColliderController.enabled = false;
        _collider.enabled = false;
        _generatorEnemies.RespawnProcess();
    }

    public void Respawn()
    {
        _sharkAnimationController.Swim();
        _sharkMovement.enabled = true;
        // The shark is placed on its new wander target, so on the next frame _targetDir is zero
        // and MoveToTarget picks another point.
        gameObject.transform.position = _sharkMovement.RandomPointGenerator();
        _collider.enabled = true;
        _waterColliderController.gameObject.GetComponent<Collider>().enabled = true;
        _waterColliderController.enabled = true;
        gameObject.SetActive(true);
    }
}
