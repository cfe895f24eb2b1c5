/*
 * Manages a fixed array of slots, where a slot counts as empty when its transform has no children.
 * StoreItem places an item in the first empty slot. UseItem toggles which slot is selected, swaps
 * slot sprites loaded from Resources, and copies the chosen ItemUI's Item into the player's
 * current selection.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour {

    protected Player_Base player;

    public Slot[] slotList;   //背包格子数组，可以自动适应不同数量的格子
    /// <summary>
    /// Index of the selected slot, or -1 when no slot is selected.
    /// </summary>
    protected int isSelect = -1;	//判断道具是否被选中

    // Use this for initialization
    protected void Start () {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Base>();
    }

    /// <summary>
    /// 保存道具----存储
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    public bool StoreItem(Item item) 
    {
        if(item == null)
        {
            Debug.LogWarning("要存储的物品的id不存在");
            return false;
        }

        Slot slot = FindEmptySlot();
        if(slot == null)
        {
            Debug.LogWarning("没有空的物品槽");
            return false;
        }

        slot.StoreItem(item);
        return true;
    }

    /// <summary>
    /// 查找空的道具存储块
    /// </summary>
    /// <returns></returns>
    protected Slot FindEmptySlot()
    {
        // Null entries are skipped and the first slot with no child objects wins; null means no
        // slot is free.
        for (int i = 0; i < slotList.Length; i++)
        {
            if (slotList[i] == null)
            {
                continue;
            }
            if(slotList[i].transform.childCount == 0)
            {
                return slotList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// 道具如何使用
    /// </summary>
    /// <param name="slotIndex"></param>
	public virtual void UseItem(int slotIndex){
		// The player is looked up again by the Player tag if Start has not set it yet.
		if (player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Base>();
		}

		//如果存储物品为空直接退出
		if (slotList[slotIndex].transform.childCount <= 0) 
		{
			return;
		}

		//如果选中那么取消道具 ----恢复选择状态
		if (isSelect == slotIndex) 
		{
			// Choosing the slot that is already selected deselects it: it gets the normal sprite
			// back and the player's selection is cleared.
			slotList[slotIndex].GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Items/Slot");
            player.playerCurrentSelectItem = null;
            isSelect = -1;
			return;
		}
		//取消其他道具的选中状态
		for (int i = 0; i < slotList.Length; i++) 
		{
			// Every slot is reset to the normal sprite before the new one is highlighted, so at
			// most one slot shows as selected.
			slotList[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Items/Slot");
		}

		//改变道具选择状态，并记录玩家手中选中的物品
		slotList[slotIndex].GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Items/SelectSlot");
        isSelect = slotIndex;
        player.playerCurrentSelectItem = slotList[slotIndex].GetComponentInChildren<ItemUI>().Item;
        
	}
}
