/*
 * One inventory cell: StoreItem creates an item prefab as a child and fills in its ItemUI, and the
 * two getters read the Item from the first child.
 */
using UnityEngine;

public class Slot : MonoBehaviour {
    /// <summary>
    /// 物品预制体
    /// </summary>
    public GameObject itemPrefab;

    /// <summary>
    /// 放入物品
    /// </summary>
    public void StoreItem(Item item) {
        //创建物品预制体
        GameObject itemObject = Instantiate(itemPrefab);
        //设置物品为格子子物体
        itemObject.transform.SetParent(transform);
        //设置缩放
        itemObject.transform.localScale = Vector3.one;
        //设置位置
        itemObject.transform.localPosition = Vector3.zero;
        //初始化物品
        itemObject.GetComponent<ItemUI>().SetItem(item);
    }

    // GetItemID
    public int GetItemID() {
        // The slot must hold at least one child, since GetChild(0) throws on an empty slot.
        return transform.GetChild(0).GetComponent<ItemUI>().Item.ID;
    }

    //获得物品
    public Item GetItem() {
        return transform.GetChild(0).GetComponent<ItemUI>().Item;
    }
}
