/*
 * Item placed in a scene. When it is taken or bought, it passes its itemID to Panel_GetElement,
 * opens that panel and destroys itself.
 */
using UnityEngine;

public class SceneItem : MonoBehaviour {

    private Gold gold;

    public int itemID;

    private Level_4_Store level_4_Store;

    public void GetThisItemForInventory() {
        Panel_GetElement.ItemID = itemID;
        UIManager.Instance.PushPanel(UIPanelType.Panel_GetElement);
        //销毁该物体
        Destroy(this.gameObject);
    }

    public void BuyThisITemForInventory(int money) {
        if (gold == null)
            gold = GameObject.FindGameObjectWithTag("Gold").GetComponent<Gold>();

        // A cost equal to Money is allowed; for example, a cost of 20 with Money at 15 toggles the
        // store's no-money message and leaves the item in place.
        if (money > gold.Money) {
            if (level_4_Store == null) {
                level_4_Store = GameObject.FindGameObjectWithTag("Store").GetComponent<Level_4_Store>();
            }
            level_4_Store.NoMoney();
            return; }
        gold.Consumption(money);
        Panel_GetElement.ItemID = itemID;
        UIManager.Instance.PushPanel(UIPanelType.Panel_GetElement);
        //销毁该物体
        Destroy(this.gameObject);
    }
}
