/*
 * Drives the in-game UI: panel toggles, look sensitivity, sea-sound mute, the return to the menu,
 * the death screen and the craft-and-place flow. On start it finds the save and stats components,
 * then uses PlayerPrefs flags written by the menu scene to restore a save, hand out a pending
 * present or start the tutorial. Crafting spawns an object at craftPoint and switches to the craft
 * panel. ButtonRotateCraftedObject then turns that object, and ButtonPlace drops it to a per-tag
 * height, may show an interstitial and brings the normal panels back.
 */
using CnControls;
using UnityEngine;
using UnityEngine.UI;

public class GameCanvas : MonoBehaviour
{
	public GameObject player;
	public GameObject panelBackToMenu;
	public GameObject panelAll;
	public GameObject panelOptions;
	public GameObject panelLeft;
	public GameObject panelDie;
	public GameObject panelCraft;
	public GameObject present;
	public GameObject objectsOnScene;
	public GameObject tutorialManager;
	public GameObject panelTutorial;
	public GameObject hotbar;
	/// <summary>
	/// The object currently being positioned. StartCrafting sets it and the rotate and place
	/// methods read it, so those must not run before a craft has started.
	/// </summary>
	public GameObject craftedObject;
	public UI_Inventory uiInventory;
	public Touchpad touchPad;
	public Text textSensivity;
	public Slider sliderLookSensivity;
	public GameObject[] craftItems;
	public GameObject craftPoint;
	public Camera fpsCam;
	public AudioSource seaSounds;

	public Toggle toggleSeaSounds;

	// Ads
	private bool _adsAfterCraft;

	// Additional scripts
	private SaveSystem _saveSystem;
	private PlayerStats _playerStats;

	// Crafting system variables
	private float craftRange = 5f;


    void Start()
    {
	    // Both lookups must finish before InitializeScene runs, because it loads through
	    // _saveSystem.
	    _saveSystem = FindObjectOfType<SaveSystem>();
	    _playerStats = FindObjectOfType<PlayerStats>();

	    // The slider starts from the touchpad's current value, so the label and the touchpad agree
	    // before the player first moves the slider.
	    sliderLookSensivity.value = touchPad.Sensivity;
		textSensivity.text = sliderLookSensivity.value.ToString();
		
		seaSounds.mute = !toggleSeaSounds.isOn;
		_adsAfterCraft = false;

		InitializeScene();
		InitializeTutorial();
    }
	

    void Update()
    {
	    // Keyboard debugger
		if (Input.GetKeyDown(KeyCode.Q))
		{
			// The Q key places the current crafted object from the keyboard, with the same
			// requirement as ButtonPlace that craftedObject is already set.
			ButtonPlace();
		}
	    
    }
	
	public void ButtonInventory()
	{
		panelAll.SetActive(!panelAll.activeSelf);
		uiInventory.ToggleInventoryPanel();
	}

	public void ButtonOptionsOpenClose()
	{
		panelOptions.SetActive(!panelOptions.activeSelf);
	}

	public void SliderSensitivityChange()
	{
		textSensivity.text = sliderLookSensivity.value.ToString();
		touchPad.Sensivity = sliderLookSensivity.value;
	}

	public void ButtonBackToMenu()
	{
		panelBackToMenu.SetActive(true);
	}

	public void ButtonConfirmBack()
	{
		Analytics.instance.LogEvent("ShowAds", "BackMenu");
		AdsManager.instance.ShowInterstitial();
		
		// Loads build index 0 right after requesting the interstitial.
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
	}

	public void ButtonCancelBack()
	{
		panelBackToMenu.SetActive(false);
	}
	
	public void ButtonCraft()
	{
	    // Always crafts the first entry of craftItems. Spawning as a child with zero local
	    // position puts it exactly at craftPoint; unparenting afterwards keeps that world position
	    // but stops it following the point.
	    var go = Instantiate(craftItems[0], craftPoint.transform);
	    go.transform.localPosition = Vector3.zero;
        go.transform.parent = null;
	    StartCrafting(go);
	}

	public void ButtonPlace()
	{
	    float y = 0.06f;
	    // Movable items keep their current height and get physics back. Every listed tag gets a
	    // fixed resting height and a rotation that keeps only the current yaw, and unknown tags
	    // get an identity rotation at the default height 0.06.
	    if (craftedObject.transform.GetComponent<UI_Item>().isMovable)
	    {
		    y = craftedObject.transform.position.y;
		    craftedObject.transform.GetComponent<Rigidbody>().isKinematic = false;
	    }
	    else if (craftedObject.transform.tag == "Chair")
	    {
		    y = 0.575f;
		    craftedObject.transform.rotation = Quaternion.Euler(new Vector3(0f, craftedObject.transform.eulerAngles.y, 180f));
	    }
	    else if (craftedObject.transform.tag == "Table")
	    {
		    y = 0.284f;
		    craftedObject.transform.rotation = Quaternion.Euler(new Vector3(-90f, craftedObject.transform.eulerAngles.y, 0f));
	    }
	    else if (craftedObject.transform.tag == "Drawer")
	    {
		    y = 1.023f;
		    craftedObject.transform.rotation = Quaternion.Euler(new Vector3(0f, craftedObject.transform.eulerAngles.y, 0f));
	    }
	    else if (craftedObject.transform.tag == "Wardrobe")
	    {
		    y = 1.528f;
		    craftedObject.transform.rotation = Quaternion.Euler(new Vector3(0f, craftedObject.transform.eulerAngles.y, 0f));
	    }
	    else if (craftedObject.transform.tag == "Bed")
	    {
		    y = 0.825f;
		    craftedObject.transform.rotation = Quaternion.Euler(new Vector3(0f, craftedObject.transform.eulerAngles.y, 0f));
		    // Bed, Cooking Station, Water Cleaner and Pot set this flag, so placing one of them
		    // shows an interstitial and logs the tag in the block below.
		    _adsAfterCraft = true;
	    }
	    else if (craftedObject.transform.tag == "Cooking Station")
	    {
		    y = 0.77f;
		    craftedObject.transform.rotation = Quaternion.Euler(new Vector3(0f, craftedObject.transform.eulerAngles.y, 0f));
		    _adsAfterCraft = true;
	    }
	    else if (craftedObject.transform.tag == "Water Cleaner")
	    {
		    y = 0.44f;
		    craftedObject.transform.rotation = Quaternion.Euler(new Vector3(-90f, craftedObject.transform.eulerAngles.y, 0f));
		    _adsAfterCraft = true;
	    }
	    else if (craftedObject.transform.tag == "Pot")
	    {
		    y = 0.3f;
		    craftedObject.transform.rotation = Quaternion.identity;
		    _adsAfterCraft = true;
	    }
	    else if (craftedObject.transform.tag == "Second Floor")
	    {
		    y = 4.6f;
		    craftedObject.transform.rotation = Quaternion.Euler(new Vector3(0f, craftedObject.transform.eulerAngles.y, 0f));
	    }
	    else
	    {
		    craftedObject.transform.rotation = Quaternion.identity;
	    }

		if (_adsAfterCraft)
		{
			ShowAds();
			Analytics.instance.LogEvent("ShowAds", craftedObject.transform.tag + " built");
			// Cleared so that the next placement of a plain item shows no ad.
			_adsAfterCraft = false;
		}
		
	    // Only y changes: a Table crafted at (3, 1.7, 8) ends at (3, 0.284, 8).
	    craftedObject.transform.position = new Vector3(craftedObject.transform.position.x, y, craftedObject.transform.position.z);
		craftedObject.transform.parent = null;


		EndCrafting();
    }

	public void ButtonRotateCraftedObject(float angle)
	{
		// Placement gives these two a -90° tilt on x. With that tilt their local z points up, so
		// spinning about z turns them around the vertical, while other objects spin about y.
		if (craftedObject.name == "Water Cleaner(Clone)" || craftedObject.name == "Table(Clone)")
		{
			craftedObject.transform.Rotate(new Vector3(0f, 0f, angle));
		}
		else
		{
			craftedObject.transform.Rotate(new Vector3(0f, angle, 0f));
		}
	}

	public void ButtonEndGameRevive()
	{
		// Saves before reloading build index 1. InitializeScene restores the save only when the
		// LoadGame pref is 1.
		_saveSystem.SaveScene();
		Analytics.instance.LogEvent("Revive", "Basic");
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
	}

	public void ButtonEndGameReviveRewarded()
	{
		// Restores the player in place through PlayerStats.Revive without reloading the scene.
		_playerStats.Revive();
		Analytics.instance.LogEvent("Revive", "Rewarded");
	}

	public void ButtonEndGameBack()
	{
		UnityEngine.SceneManagement.SceneManager.LoadScene(0);
	}

	public void ButtonRate()
	{
		// Opens this app's store page, built from its application identifier.
		Application.OpenURL("market://details?id=" + Application.identifier);
		Analytics.instance.LogEvent("Rate", "DeathScreen");
	}

	public void ToggleSeaSounds()
	{
		seaSounds.mute = !toggleSeaSounds.isOn;
	}

	/// <summary>
	/// Hides the normal panels and the options panel. EndCrafting brings back only panelAll and
	/// panelLeft, so options stay closed after placing.
	/// </summary>
	public void StartCrafting(GameObject craftedObject)
	{
		panelAll.SetActive(false);
		panelLeft.SetActive(false);
		panelOptions.SetActive(false);
		
		panelCraft.SetActive(true);


		this.craftedObject = craftedObject;
	}

	public void EndCrafting()
	{
		panelAll.SetActive(true);
		panelLeft.SetActive(true);
		
		panelCraft.SetActive(false);
	}
	// Additional functions
	private void ShowAds()
	{
		AdsManager.instance.ShowInterstitial();
	}
	
	private void InitializeScene()
	{
		// The menu writes LoadGame; a value of 1 means continue a saved game.
		if (PlayerPrefs.GetInt("LoadGame") == 1)
		{
			_saveSystem.LoadScene();
			Analytics.instance.LogEvent("SaveLoadSystem", "GameLoaded");
		}

		if (PlayerPrefs.GetInt("GivePresent") == 1)
		{
			present.SetActive(true);
			// Cleared at once, so each present granted by the menu appears in only one scene load.
			PlayerPrefs.SetInt("GivePresent", 0);
		}
	}

	private void InitializeTutorial()
	{
		// The tutorial flag is consumed on use, so the tutorial runs once and later loads destroy
		// the tutorial objects instead.
		if (PlayerPrefs.GetInt("Tutorial") == 1)
		{
			tutorialManager.SetActive(true);
			Analytics.instance.LogEvent("Tutorial", "Started");

		    PlayerPrefs.SetInt("Tutorial", 0);
		}
		else
		{
			Destroy(tutorialManager);
			Destroy(panelTutorial);
		}
	}
}
