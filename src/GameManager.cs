/*
 * Runs the main menu: it starts a new or saved game, shows a fake loading percentage while scene 1
 * loads, opens store, social, video and privacy links, and logs choices to analytics. Choices
 * reach the game scene through PlayerPrefs keys: LoadGame is 1 to continue a save, Tutorial is 1
 * to run the tutorial once, and GivePresent is 1 after a finished poll. Several coroutines start a
 * fresh copy of themselves after a wait, so the button animations loop while this component runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class GameManager : MonoBehaviour
{
    public GameObject panelMenu;
    public GameObject panelLoad;
    public GameObject panelPresent;
    public GameObject panelPresentNotification;
    public GameObject panelOverrideConfirm;
    public GameObject panelGDPR;
    
    public GameObject buttonRate;
    public GameObject buttonVK;
    public GameObject buttonHelp;
    public GameObject buttonPresent;
    public GameObject buttomYoutube;
    public GameObject button60S;
    public GameObject buttonRTSM;
    
    public Text loadingText;

    public Toggle toggleTutorial;

    public Button buttonLoadGame;

    public InputField inputName;

    public int loadingMaxValue;
    public int valuePerSecond;
    
    /// <summary>
    /// Fake progress shown by ShowLoading, reset to 0 in Start.
    /// </summary>
    private int loadingValue;

    private AudioSource aSource;

    void Start()
    {
        Analytics.instance.LogEvent("StarApp", "App is started");

        loadingValue = 0;
        aSource = Camera.main.GetComponent<AudioSource>();

        AdsManager.instance.ShowBanner();
        StartAnimations();

        // The continue button stays usable only when the LoadGame pref already marks a saved game.
        if (PlayerPrefs.GetInt("LoadGame") != 1)
        {
            buttonLoadGame.interactable = false;
        }
    }

    public void ButtonPush(int loadParameter)
    {
        // loadParameter 0 means a new game and 1 means continue. Asking for a new game while
        // LoadGame is 1 opens the confirmation panel instead of starting.
        if (loadParameter == 0 && PlayerPrefs.GetInt("LoadGame") == 1)
        {
            panelOverrideConfirm.SetActive(true);
        }
        else
        {
            panelMenu.SetActive(false);    
            panelLoad.SetActive(true);
            // Stored before loading, so GameCanvas in the game scene reads the choice when it
            // starts.
            PlayerPrefs.SetInt("LoadGame", loadParameter);
            StartGame();
            StartCoroutine(ShowLoading());
        }

        
    }

    public void ButtonConfirmOverride()
    {
        ButtonCancelOverride();
        // Clearing the flag first lets the following ButtonPush(0) skip the confirmation and start
        // the game.
        PlayerPrefs.SetInt("LoadGame", 0);
        ButtonPush(0);
    }
    
    public void ButtonCancelOverride()
    {
        panelOverrideConfirm.SetActive(false);
    }

    public void ButtonQuit()
    {
        Application.Quit();
    }

    public void ButtonPresent(bool answer)
    {
        if (answer)
        {
            // Creates an Android Java object by class name and calls a method on it, so this path
            // works only in Android builds.
            AndroidJavaObject ajo = new AndroidJavaObject("com.external.ads.PollFish");
            ajo.Call("InstantiatePoll");
            Analytics.instance.LogEvent("Poll", "PollStarted");
        }
        
        // The panel toggles whether or not the player agreed.
        panelPresent.SetActive(!panelPresent.activeSelf);
    }

    public void GiveUserPresent()
    {
        // GameCanvas.InitializeScene picks this flag up and clears it in the next game scene.
        PlayerPrefs.SetInt("GivePresent", 1);
        Analytics.instance.LogEvent("Poll", "PollFinished");
        ButtonPanelPresentNotification(true);
    }

    public void ButtonHelp()
    {
        AdsManager.instance.ShowUnityInterstitial();
    }

    public void ButtonRate()
    {
        Analytics.instance.LogEvent("Rate", "FromMenu");
        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public void ButtonVK()
    {
        Analytics.instance.LogEvent("Social", "VK");
        Application.OpenURL("https://social.example/raft-group");
    }

    public void ButtonYoutube(string link)
    {
        string[] youtubeLinks = new[]
        {
            "https://video.example/clip-1",
            "https://video.example/clip-2",
            "https://video.example/clip-3"
        };

        // The link argument is discarded and replaced by one of the three at random. The int Range
        // excludes its max, so each index from 0 to 2 can be drawn.
        link = youtubeLinks[Random.Range(0, youtubeLinks.Length)];
        Analytics.instance.LogEvent("YouTube", link);
        Application.OpenURL(link);
    }

    public void ButtonPrivacy(string link)
    {
        Analytics.instance.LogEvent("Privacy", link);
        Application.OpenURL(link);
    }

    public void ButtonGameOnPlay(string bundleId)
    {
        Analytics.instance.LogEvent("MoreGames", bundleId);
        // One specific bundle id opens a fixed web page; every other id opens its store page.
        if (bundleId == "com.survival.parsecs")
        {
            Application.OpenURL("https://ad.example/more-games");
        }
        else
        {
            Application.OpenURL("market://details?id=" + bundleId);
        }
    }

    public void ButtonInputOK()
    {
        Analytics.instance.LogEvent("PlayerName", inputName.text);
        Debug.Log(inputName.text);
    }

    public void ButtonPanelPresentNotification(bool status)
    {
        panelPresentNotification.SetActive(status);
    }

    public void ToggleTutorial()
    {
        // Stores 1 or 0. The game scene runs the tutorial only on 1 and then resets the value.
        if (toggleTutorial.isOn)
        {
            PlayerPrefs.SetInt("Tutorial", 1);
        }
        else
        {
            PlayerPrefs.SetInt("Tutorial", 0);
        }
        
        Debug.Log(toggleTutorial.isOn);
    }
    
    IEnumerator ShowLoading()
    {
        if (loadingValue <= 90)
        {
            // Adds 7 to 11 each step, because the int Range excludes 12 (for example 0, 9, 19, …).
            // Once the value passes 90, only the starting text is shown.
            loadingValue += Random.Range(7, 12);
            loadingText.text = "Loading... " + loadingValue + "%";
        }
        else
        {
            loadingText.text = "Starting...!";
        }
        
        // Waits 1 or 2 seconds, then starts a fresh copy of itself, so the text keeps updating
        // while scene 1 loads.
        yield return new WaitForSeconds(Random.Range(1, 3));
        StartCoroutine(ShowLoading());
    }

    void StartAnimations()
    {
        StartCoroutine(AnimationButtons());
        StartCoroutine(AnimationPresent());
        StartCoroutine(AnimationShake());
    }
    
    IEnumerator GDPRCheck()
    {
        if (PlayerPrefs.GetInt("result_gdpr_sdk") != 1)
        {
            panelGDPR.SetActive(true);
        }
        // While running, this re-checks once a second and shows the consent panel until the stored
        // result is 1.
        yield return new WaitForSeconds(1);
        StartCoroutine(GDPRCheck());
    }

    IEnumerator AnimationShake()
    {
        iTween.RotateBy(button60S.gameObject, iTween.Hash("easetype", iTween.EaseType.easeInOutBack, "speed", 50));
        iTween.RotateBy(buttonRTSM.gameObject, iTween.Hash("easetype", iTween.EaseType.easeInOutBack, "speed", 50));

        yield return new WaitForSeconds(1);
        // Each animation coroutine replays its tween and restarts itself after a fixed wait: every
        // second here, every four seconds for the present and the punch-scaled buttons.
        StartCoroutine(AnimationShake());
    }

    IEnumerator AnimationPresent()
    {
        iTween.ShakeRotation(buttonPresent, new Vector3(30f, 30, 0), 2);
        
        yield return new WaitForSeconds(4);
        StartCoroutine(AnimationPresent());
    }
    
    IEnumerator AnimationButtons()
    {
        iTweenExtensions.PunchScale(buttonRate.gameObject, new Vector3(0.3f, 0.3f, 0.0f), 1.0f, 0);
        iTweenExtensions.PunchScale(buttonVK.gameObject, new Vector3(0.3f, 0.3f, 0.0f), 1.0f, 1);
        iTweenExtensions.PunchScale(buttonHelp.gameObject, new Vector3(0.3f, 0.3f, 0.0f), 1.0f, 2);
        iTweenExtensions.PunchScale(buttomYoutube.gameObject, new Vector3(0.3f, 0.3f, 0.3f), 1.0f, 3);
        yield return new WaitForSeconds(4);
        StartCoroutine(AnimationButtons());
    }
    private void StartGame()
    {
        // ButtonPush starts ShowLoading right after this returns, while the asynchronous load of
        // scene 1 runs.
        AdsManager.instance.HideBanner();
        AdsManager.instance.ShowInterstitial();
        SceneManager.LoadSceneAsync(1);
    }
}
