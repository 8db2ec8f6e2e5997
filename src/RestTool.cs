/*
 * Heals the player once on activation, then stays busy for a random time between the serialized
 * bounds. While busy it exposes inUse and a timeToUse fraction that falls from 1 toward 0.
 * Activate starts HaveRest, which heals before waiting and runs Stopwatch alongside.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RestTool : MonoBehaviour, ITool {
	[SerializeField]
	float _minTimeToUse;
	[SerializeField]
	float _maxTimeToUse;
	[SerializeField]
	float _hpToRestore;

	float _currentTimeToUse;
	float _decreasingTimeToUse;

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

	PlayerStats _playerStats;

	void Start () {
		inUse = false;
		messageOnButton = "HAVE REST + " + _hpToRestore + "HP";
		_playerStats = FindObjectOfType<PlayerStats>();
	}

	public void Activate() {
		StartCoroutine(HaveRest());
	}

	IEnumerator HaveRest() {
		inUse = true;
		AddHealth();
		_currentTimeToUse = Random.Range(_minTimeToUse, _maxTimeToUse);
		_decreasingTimeToUse = _currentTimeToUse;
		timeToUse = 1f;

		StartCoroutine(Stopwatch());

		yield return new WaitForSeconds(_currentTimeToUse);
		inUse = false;
	}

	IEnumerator Stopwatch() {
		Debug.Log("Stopwatch");
		while (timeToUse > 0) {
			// With a 4 s duration, each step subtracts 0.04 and waits 0.04 s, so timeToUse reads
			// 0.99, 0.98 and so on until it is no longer above 0.
			_decreasingTimeToUse -= _currentTimeToUse / 100;
			timeToUse = _decreasingTimeToUse / _currentTimeToUse;
			yield return new WaitForSeconds(_currentTimeToUse / 100);
		}
	}

	void AddHealth() {
		_playerStats.Heal(_hpToRestore, 0f, 0f);
		Debug.Log("HP ADDED");
	}
}
