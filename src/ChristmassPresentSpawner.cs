/*
 * Spawns a present at spawnPos after a random delay whenever the previous one is gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ChristmassPresentSpawner : MonoBehaviour
{
    //Transform to Spawn
    public Transform spawnPos;

    //Gameobject to Spawn
    public GameObject present;

    //Spawned Gameobject
    public GameObject spawnedObj;

    private bool cooldown;

    //Delay for spawn
    public float minSpawnDelay = 50f;
    public float maxSpawnDelay = 500f;

    void Update()
    {
        //if there isnt any spawned gameobject
        if (!cooldown && spawnedObj == null)
        {
            // cooldown stops Update from starting another timer every frame while one is already
            // waiting.
            StartCoroutine("Timer");
            cooldown = true;
        }
    }

    private IEnumerator Timer()
    {
        float cdTime = Random.Range(minSpawnDelay, maxSpawnDelay);
        yield return new WaitForSeconds(cdTime);

        GenerateRandomItem();
    }

    private void GenerateRandomItem()
    {
        // After this object is destroyed, Unity's null check makes spawnedObj equal null and the
        // cycle starts again.
        spawnedObj = Instantiate(present, spawnPos.position, present.transform.rotation);

        cooldown = false;
    }
}
