/*
 * An ITool that, once activated, waits a random time and then spawns an item. While it waits it
 * exposes inUse, a button label and a falling progress value, which ActivateTool reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CookingStationTool : MonoBehaviour, ITool
{

    [SerializeField] private float _minTimeToUse;
    [SerializeField] private float _maxTimeToUse;

    [SerializeField] private Transform _spawnPosition;

    [SerializeField] private int[] _spawnItemList;

    private float _currentTimeToUse;
    private float _decreasingTimeToUse;

    private GameObject _spawnedObj;

    private UI_ItemsList _itemList;

    public bool inUse { get; private set;}
    public string messageOnButton {get; set;}
    public float timeToUse {get; private set;}
    

    void Start()
    {
        _itemList = FindObjectOfType<UI_ItemsList>();
        inUse = false;
        messageOnButton = "COOK FOOD";
    }

    public void Activate()
    {
        print(name + " activated");
        StartCoroutine(CookFood());
    }

    private IEnumerator CookFood()
    {
        inUse = true;
        // Float Range includes both ends, so the wait lies between _minTimeToUse and _maxTimeToUse
        // seconds.
        _currentTimeToUse = UnityEngine.Random.Range(_minTimeToUse, _maxTimeToUse);
        _decreasingTimeToUse = _currentTimeToUse;
        timeToUse = 1f;
        StartCoroutine(Stopwatch());
        yield return new WaitForSeconds(_currentTimeToUse);
        InstantiateObject();
        inUse = false;
    }

    private IEnumerator Stopwatch()
    {
        Debug.Log("Stopwatch");
        while (timeToUse > 0)
        {
            // Counts down in 100 steps. With a 5 second wait, each step takes off 0.05, waits 0.05
            // seconds and lowers timeToUse by 0.01.
            _decreasingTimeToUse -= (_currentTimeToUse / 100);
            timeToUse = _decreasingTimeToUse / _currentTimeToUse;
            yield return new WaitForSeconds(_currentTimeToUse / 100);
        }
    }

    private void InstantiateObject()
    {
        // Only the first entry of _spawnItemList is used, as an index into the shared allItems
        // list.
        GameObject item = _itemList.allItems[_spawnItemList[0]];
        _spawnedObj = Instantiate(item, _spawnPosition.position, item.transform.rotation);
    }
}
