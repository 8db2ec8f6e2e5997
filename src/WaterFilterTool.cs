/*
 * Produces one item after a random wait between the serialized bounds when activated. It tracks
 * progress with inUse while running and timeToUse falling from 1 toward 0. ProduceWater starts
 * Stopwatch, waits the full time, then spawns the item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaterFilterTool : MonoBehaviour, ITool {
	[SerializeField]
	float _minTimeToUse;
	[SerializeField]
	float _maxTimeToUse;
	[SerializeField]
	Transform _spawnPosition;
	[SerializeField]
	int[] _spawnItemList;

	float _currentTimeToUse;
	float _decreasingTimeToUse;

	GameObject _spawnedObj;
	UI_ItemsList _itemList;


	public bool inUse {
		get;
		private set;
	}
	public string messageOnButton {
		get;
		set;
	}
	public float timeToUse {
		get;
		private set;
	}

	void Start () {
		_itemList = FindObjectOfType<UI_ItemsList>();
		inUse = false;
		messageOnButton = "FILTER WATER";
	}

	public void Activate() {
		print(gameObject.name + " activated");
		StartCoroutine(ProduceWater());
	}

	IEnumerator ProduceWater() {
		inUse = true;
		_currentTimeToUse = Random.Range(_minTimeToUse, _maxTimeToUse);
		_decreasingTimeToUse = _currentTimeToUse;
		timeToUse = 1f;

		StartCoroutine(Stopwatch());

		yield return new WaitForSeconds(_currentTimeToUse);
		InstantiateObject();
		inUse = false;
	}

	IEnumerator Stopwatch() {
		Debug.Log("Stopwatch");
		while (timeToUse > 0) {
			_decreasingTimeToUse -= _currentTimeToUse / 100;
			timeToUse = _decreasingTimeToUse / _currentTimeToUse;
			yield return new WaitForSeconds(_currentTimeToUse / 100);
		}
	}

	void InstantiateObject()
	{
		// Only the first ID in _spawnItemList is used; it indexes the allItems prefab list, and
		// the copy is placed at _spawnPosition with the prefab's own rotation.
		GameObject prefab = _itemList.allItems[_spawnItemList[0]];
		_spawnedObj = Instantiate(prefab, _spawnPosition.position, prefab.transform.rotation);
	}
}
