/*
 * Shows one Item on the Image attached to the same GameObject. SetItem stores the item, loads its
 * sprite by resource path and resizes the Image to fit it; SetLocalPosition moves the item within
 * its parent.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemUI : MonoBehaviour {
    /// <summary>
    /// 物品
    /// </summary>
    public Item Item { get; private set; }
    /// <summary>
    /// 物品UI
    /// </summary>
    private Image itemImage;
    /// <summary>
    /// 获得Icon
    /// </summary>
    private Image ItemImage {
        get {
            // The component is looked up on first access and cached for later calls.
            if (itemImage == null) {
                //获得物品UI
                itemImage = GetComponent<Image>();
            }
            return itemImage;
        }
    }

    //设置物品
    public void SetItem(Item item) {
        Item = item;
        // item.Sprite is a path under a Resources folder; if the path is wrong, Resources.Load
        // returns null and the sprite is left empty.
        ItemImage.sprite = Resources.Load<Sprite>(item.Sprite);
        ItemImage.SetNativeSize();
    }

    /// <summary>
    /// 设置位置
    /// </summary>
    /// <param name="position"></param>
    public void SetLocalPosition(Vector3 position) {
        transform.localPosition = position;
    }
}
