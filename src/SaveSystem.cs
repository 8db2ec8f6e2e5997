using UnityEngine;

public class SaveSystem : MonoBehaviour {
	private GameObject inv;

	void Start () {
		inv = GameObject.Find("Ultimate Inventory Pro");
	}
	
	public void SaveScene()
	{
		// Wipes every PlayerPrefs key, not only item entries, so the numbered keys always start
		// from 0 with no leftovers from an earlier save.
		PlayerPrefs.DeleteAll();
		UI_Item[] allItems;
		allItems = FindObjectsOfType<UI_Item>();
		int k = 0;
		for (int i = 0; i < allItems.Length; i++)
		{
			// Items that carry ItemMove are skipped here and in EmptyScene, so they are neither
			// saved nor destroyed.
			if (allItems[i].GetComponent<ItemMove>() == null)
			{
				// Record format: id,px,py,pz,rx,ry,rz; LoadScene splits on commas and expects
				// exactly this order.
				string str = allItems[i].GetComponent<UI_Item>().itemID.ToString() + "," + allItems[i].transform.position.x + "," + allItems[i].transform.position.y + "," + allItems[i].transform.position.z + ","
						   + allItems[i].transform.eulerAngles.x + "," + allItems[i].transform.eulerAngles.y + "," + allItems[i].transform.eulerAngles.z;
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
		// Keys are read 0,1,2... until the first missing one; this relies on SaveScene writing
		// them without gaps.
		while(true) {
			if (PlayerPrefs.HasKey(count.ToString()))
			{
				string data = PlayerPrefs.GetString(count.ToString());
				string[] splitData = data.Split(',');
				int itemID = int.Parse(splitData[0]);
				Vector3 itemPosition = new Vector3(float.Parse(splitData[1]), float.Parse(splitData[2]), float.Parse(splitData[3]));
				Vector3 itemRotation = new Vector3(float.Parse(splitData[4]), float.Parse(splitData[5]), float.Parse(splitData[6]));
				// The saved id is an index into UI_ItemsList.allItems, so reordering that list
				// changes what loads.
				GameObject item = Instantiate(inv.GetComponent<UI_ItemsList>().allItems[itemID]);
				item.transform.position = itemPosition;
				item.transform.eulerAngles = itemRotation;
				// Loaded items are frozen in place.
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
		UI_Item[] allItems;
		allItems = FindObjectsOfType<UI_Item>();
		for (int i = 0; i < allItems.Length; i++)
		{
			if (allItems[i].GetComponent<ItemMove>() == null)
			{
				Destroy(allItems[i].gameObject);
			}
		}
	}
	
	
}
