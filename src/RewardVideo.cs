/*
 * Drives a revive button. Its interactable state follows internet reachability each frame. A click
 * shows an interstitial ad, logs a Rewarded event and calls the game canvas revive handler right
 * after the show call returns.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardVideo : MonoBehaviour {
	public GameCanvas gameCanvas;

	Button _button;

	void Start()
	{
		// Replaces whatever was assigned in the Inspector.
		gameCanvas = FindObjectOfType<GameCanvas>();
		_button = GetComponent<Button>();
	}

	void Update()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			_button.interactable = false;
		}
		else
		{
			_button.interactable = true;
		}
	}

	public void OnRewardClicked()
	{
		AdsManager.instance.ShowInterstitial();
		onRewardedVideoFinished();
	}

	public void onRewardedVideoFinished()
	{
		Analytics.instance.LogEvent("Rewarded");

		gameCanvas.ButtonEndGameReviveRewarded();
	}

	public void onRewardedVideoLoaded()
	{
		
	}

	public void onRewardedVideoFailedToLoad()
	{
		
	}

	public void onRewardedVideoShown()
	{
		
	}

	public void onRewardedVideoClosed()
	{
	}
}
