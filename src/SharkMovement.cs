/*
 * Moves the shark at its own height toward a hidden target transform and keeps wandering to random
 * points until something retargets it. FollowPlayer puts the target on the player. AttackPlayer
 * bites, with a cooldown, and switches to attack mode. Spear hits lower health until loot is
 * handed out and SharkStateMachine takes over. _isAttack is set only in AttackPlayer and cleared
 * only in RandomPointGenerator.
 */
using System;
using System.Collections;
using UnityEngine;

public class SharkMovement : MonoBehaviour
{
    public static SharkMovement Instance;

    [Serializable]
    public struct Loot
    {
        public GameObject item;
        public int quantity;
    }

    [SerializeField] private Loot[] _loot;

    [SerializeField] private float _minDamage = 22f;
    [SerializeField] private float _maxDamage = 28f;

    [SerializeField] private float _delayToAttack = 1.0f;

    [SerializeField] private float _speed = 2.2f;

    [SerializeField] private float _health = 100f;

    private GameObject _player;

    public const float UsableError = 0.5f;
    public const float AttackRangeError = 0.5f;

    private Transform _endPoint;

    private float _step;
    private Vector3 _targetDir;
    private Vector3 _newDir;

    private SharkAnimationController _animationShark;
    private SharkStateMachine _sharkStateMachine;
    private SharkAudioController _sharkAudioController;

    private UI_Inventory _uiInventory;

    private bool _isAttack = false;

    private bool _timeToAttack = true;

    private float _sharkLenght;

    void Awake()
    {
        // The last shark to wake overwrites the static Instance.
        Instance = this;
        _endPoint = new GameObject("ep").transform;
        // Half the capsule height plus 0.5: a height of 3 gives 2.0, the distance where an
        // attacking shark stops.
        _sharkLenght = AttackRangeError + GetComponent<CapsuleCollider>().height / 2;
        _animationShark = GetComponent<SharkAnimationController>();
        _sharkStateMachine = GetComponent<SharkStateMachine>();
        _sharkAudioController = GetComponent<SharkAudioController>();

        _uiInventory = FindObjectOfType<UI_Inventory>();
    }

    void OnEnable()
    {
        // Resets to a fixed 100, not the inspector value, whenever the component or object is
        // enabled again, as Respawn does.
        _health = 100f;
        Debug.Log("respawn");
    }

    void Start()
    {
        RandomPointGenerator();
    }

    // Update is called once per frame
    void Update()
    {
        MoveToTarget();
    }

    public Vector3 RandomPointGenerator()
    {
        _isAttack = false;
        // Picks a point in a 40 by 40 square around the world origin, at the shark's current
        // height.
        _endPoint.position = new Vector3(UnityEngine.Random.Range(-20f, 20f), transform.position.y, UnityEngine.Random.Range(-20f, 20f));
        _animationShark.Swim();

        return _endPoint.position;
    }

    void MoveToTarget()
    {

        _step = _speed * Time.deltaTime;

        _targetDir = _endPoint.position - transform.position;
        // _step is both the turn limit in radians and the move distance: speed 2.2 at 60 frames
        // per second gives about 0.037 of each.
        _newDir = Vector3.RotateTowards(transform.forward, _targetDir, _step, 0.0f);

        transform.rotation = Quaternion.LookRotation(_newDir);

        // While attacking, the shark stops within _sharkLenght of the target but keeps turning
        // toward it.
        if (_isAttack && Vector3.Distance(transform.position, _endPoint.position) <= _sharkLenght)
        {
            return;
        }

        transform.position = Vector3.MoveTowards(transform.position, _endPoint.position, _step);

        // _targetDir was taken before the move, so a new point is picked on the frame after
        // MoveTowards lands exactly on the target.
        if (!_isAttack && _targetDir == Vector3.zero)
        {
            RandomPointGenerator();
        }

    }

    public void FollowPlayer(GameObject player)
    {
        _endPoint.position = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
    }

    public void AttackPlayer(GameObject player)
    {
        if (_timeToAttack)
        {
            StartCoroutine(WaitToAttack());

            _isAttack = true;

            float distBetween = Vector3.Distance(transform.position, player.transform.position);

            // The bite reaches 0.5 beyond the stop distance, which is 2.5 in the example above.
            if (distBetween <= _sharkLenght + AttackRangeError)
            {
                _animationShark.Attack();
                player.GetComponent<PlayerStats>().ReceiveDamage(UnityEngine.Random.Range(_minDamage, _maxDamage));
            }
            
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.collider.tag == "Spear")
        {
            _health -= collision.collider.GetComponent<SpearAttack>().Damage;
            _sharkAudioController.ReceiveDamage();
            Debug.Log(_health);
            if (_health <= 0)
            {
                CollectLoot();
                _sharkStateMachine.DieRespawn();
            }
        }

        // Hitting anything other than the player or a spear sends a wandering shark to a new
        // point.
        if (collision.collider.tag != "Player" && collision.collider.tag != "Spear" && !_isAttack)
        {
            RandomPointGenerator();
        }
    }

    private void CollectLoot()
    {
        for (int i = 0; i < _loot.Length; i++)
        {
            for (int j = 0; j < _loot[i].quantity; j++)
            {
                _uiInventory.PickupItem(_loot[i].item);
            }
        }
    }

    private IEnumerator WaitToAttack()
    {
        _timeToAttack = false;
        yield return new WaitForSeconds(_delayToAttack);
        _timeToAttack = true;
    }
}
