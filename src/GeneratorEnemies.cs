/*
 * After _respawnDelay seconds, deactivates every enemy in _enemies and asks one chosen at random
 * to respawn through its IEnemy component. Start runs this once; RespawnProcess is public so
 * another script can begin the next wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GeneratorEnemies : MonoBehaviour
{
    [SerializeField] private GameObject[] _enemies;
    [SerializeField] private float _respawnDelay = 10f;
    void Start()
    {
        RespawnProcess();
    }

    public void RespawnProcess()
    {
        StartCoroutine(RespawnDelay());
    }

    IEnumerator RespawnDelay()
    {
        yield return new WaitForSeconds(_respawnDelay);
        RespawnEnemy();
    }

    void RespawnEnemy()
    {
        DisableEnemies();
        
        // The int Range excludes its max, so every index can be drawn; with an empty array the
        // lookup at index 0 throws.
        var enemy = _enemies[Random.Range(0, _enemies.Length)];
        enemy.GetComponent<IEnemy>().Respawn();
    }

    void DisableEnemies()
    {
        for (int i = 0; i < _enemies.Length; i++)
        {
            _enemies[i].SetActive(false);
        }
    }
}
