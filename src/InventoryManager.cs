/*
 * Holds the item definitions parsed from the Resources text asset Items and returns them by
 * numeric ID. The instance is found lazily through a GameObject named InventoryManager. Awake
 * parses the JSON, so lookups work once this object has woken.
 */
using UnityEngine;
using System.Collections.Generic;

public class InventoryManager : MonoBehaviour {

	
	private static InventoryManager _instance;

    public static InventoryManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.Find("InventoryManager").GetComponent<InventoryManager>();
            }
            return _instance;
        }
    }

    private List<Item> itemList;    //物品列表 ---解析后的

    private void Awake()
    {
        ParseItemJson();
    }

    private void ParseItemJson()
    {
        itemList = new List<Item>();
        TextAsset itemTextAsset = Resources.Load<TextAsset>("Items");
        string json = itemTextAsset.text;

        JSONObject jsonObject = new JSONObject(json);
        // The root is iterated as a list, and each entry must carry id, name, description, sprite
        // and AudioClipPath; the numeric id is truncated to int.
        foreach(JSONObject jsonItem in jsonObject.list)
        {
            int id = (int)jsonItem["id"].n;
            string name = jsonItem["name"].str;
            string description = jsonItem["description"].str;
            string sprite = jsonItem["sprite"].str;
            string audioClipPath = jsonItem["AudioClipPath"].str;

            Item item = new Item(id, name, description, sprite, audioClipPath);
            itemList.Add(item);
        }
    }

    public Item GetItemById(int id)
    {
        // Linear search that returns the first item with a matching ID, or null.
        foreach (var item in itemList)
        {
            if(item.ID == id)
            {
                return item;
            }
        }
        return null;
    }
}
