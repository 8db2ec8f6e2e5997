/*
 * Saves and restores loose items in the scene through PlayerPrefs. SaveScene writes one
 * comma-separated record per UI_Item lacking an ItemMove component, under keys 0, 1, 2 and so on,
 * then sets LoadGame to 1. LoadScene first destroys that same set of items. It then reads keys
 * from 0 upward and instantiates each prefab by ID from the UI_ItemsList on the object found in
 * Start.
 */
using System.Globalization;
using UnityEngine;

public class SaveSystem : MonoBehaviour {
	private GameObject inv;

	void Start () {
		inv = GameObject.Find("Ultimate Inventory Pro");
	}
	
	public void SaveScene()
	{
		// Clears every PlayerPrefs key, not only item records, so stale records with higher
		// numbers cannot be read back after a smaller save.
		PlayerPrefs.DeleteAll();
		UI_Item[] allItems = FindObjectsOfType<UI_Item>();
		int k = 0;
		for (int i = 0; i < allItems.Length; i++)
		{
			if (allItems[i].GetComponent<ItemMove>() == null)
			{
				// Record format: id,px,py,pz,rx,ry,rz; LoadScene splits on commas and expects
				// exactly this order. Numbers are written and read in the invariant culture, whose
				// decimal point is never a comma.
				string str = allItems[i].itemID.ToString() + "," + allItems[i].transform.position.x.ToString(CultureInfo.InvariantCulture) + "," + allItems[i].transform.position.y.ToString(CultureInfo.InvariantCulture) + "," + allItems[i].transform.position.z.ToString(CultureInfo.InvariantCulture) + ","
						   + allItems[i].transform.eulerAngles.x.ToString(CultureInfo.InvariantCulture) + "," + allItems[i].transform.eulerAngles.y.ToString(CultureInfo.InvariantCulture) + "," + allItems[i].transform.eulerAngles.z.ToString(CultureInfo.InvariantCulture);
				PlayerPrefs.SetString(k.ToString(), str);
				Debug.Log(allItems[i]);
				k += 1;
			}
		}
		PlayerPrefs.SetInt("LoadGame", 1);
	}

	public void LoadScene()
	{
		EmptyScene();
		int count = 0;
		// Keys must be contiguous: the first missing number ends the loop, so with records 0 to 4
		// saved it reads five items and stops at key 5.
		while(true) {
			if (PlayerPrefs.HasKey(count.ToString()))
			{
				string data = PlayerPrefs.GetString(count.ToString());
				string[] splitData = data.Split(',');
				int itemID = int.Parse(splitData[0]);
				Vector3 itemPosition = new Vector3(float.Parse(splitData[1], CultureInfo.InvariantCulture), float.Parse(splitData[2], CultureInfo.InvariantCulture), float.Parse(splitData[3], CultureInfo.InvariantCulture));
				Vector3 itemRotation = new Vector3(float.Parse(splitData[4], CultureInfo.InvariantCulture), float.Parse(splitData[5], CultureInfo.InvariantCulture), float.Parse(splitData[6], CultureInfo.InvariantCulture));
				GameObject item = Instantiate(inv.GetComponent<UI_ItemsList>().allItems[itemID]);
				item.transform.position = itemPosition;
				item.transform.eulerAngles = itemRotation;
				// Restored items are kinematic, so physics does not move them from the saved pose.
				item.GetComponent<Rigidbody>().isKinematic = true;
				Debug.Log(itemID + " " + itemPosition + " " + itemRotation);
			}
			else
				break;
			count += 1;
		}
	}

	void EmptyScene()
	{
		UI_Item[] allItems = FindObjectsOfType<UI_Item>();
		for (int i = 0; i < allItems.Length; i++)
		{
			if (allItems[i].GetComponent<ItemMove>() == null)
			{
				Destroy(allItems[i].gameObject);
			}
		}
	}
	
	
}
