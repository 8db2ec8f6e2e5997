/*
 * Shows a sequence of tutorial messages on a panel, pausing the game while each is visible. Update
 * shows the current stage once, guarded by _tutorialBlock. OnOK hides the panel and resumes time;
 * after tutorialDelay seconds the stage advances and the block clears, so the next Update shows
 * it. Past the last stage the panel and this object are destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TutorialManager : MonoBehaviour {
	public GameObject panelTutorial;
	public Text tutorialMessage;
	public int tutorialCurrentStage;
	string _message;

	string[] tutorialStages = {
		"Hi, survivor! You're alone in the ocean.\n\nSwipe left-down corner to move.\n\nSwipe right side of screen to rotate.\n\nTry it!",
		"Great!\n\n Use hook button to hook resources. You can jump in water and grab resources by pressing hand button. But beware of shark or whale.\n\nCatch some resources!",
		"With resources you can craft!\n\n Press bag button in left-upper corner to open inventory. Take a hammer. Close inventory and push hammer button to open craft menu!\n\n Try it!",
		"In the right upper corner there is you status: hunger, thirst and health! You will die if on of them become 0\n\nCraft water filter to filter water\n Cooking station to grill fish or hunt the shark/whale with a spear!",
		"Use axe to destroy things, that you craft!\n\nYou're ready. Good Luck!"
	};
	bool _tutorialBlock;

	public float tutorialDelay = 10f;

	void Update()
	{
		if(!_tutorialBlock) {
			_tutorialBlock = true;
			Tutorial(tutorialCurrentStage);
		}
	}

	public void Tutorial(int stage) {
		// With five messages, stages 0 to 4 show text and stage 5 ends the tutorial.
		if(stage < tutorialStages.Length) {
			ShowMessage(tutorialStages[stage]);
		} else {
			Destroy(panelTutorial);
			Destroy(gameObject);
		}
	}

	public void ShowMessage(string message) {
		panelTutorial.SetActive(true);
		tutorialMessage.text = message;
		Time.timeScale = 0;
	}

	public void OnOK() {
		panelTutorial.SetActive(false);
		Time.timeScale = 1;
		StartCoroutine(Delay());
	}

	IEnumerator Delay() {
		// WaitForSeconds counts scaled time, which OnOK has just set back to 1.
		yield return new WaitForSeconds(tutorialDelay);
		tutorialCurrentStage++;
		_tutorialBlock = false;
	}
}
