/*
 * Checks items end to end through the game's own calls: a scene item goes through the get-element
 * panel into the first empty slot, tapping a slot toggles the player's selection, a full inventory
 * or an unknown ID is refused, and a store purchase needs enough gold.
 */
using UnityEngine;
using Xunit;

public class ItemTests : GameTest
{
    [Fact]
    public void ASceneItemGoesIntoTheFirstEmptySlotAndTappingItsSlotSelectsIt()
    {
        Player_1 player = EnterLevel<Player_1>(1, (scene, p) =>
        {
            Inventory<Inventory>(scene, 2);
            Add<SceneItem>(scene, "Gun").itemID = 2;
        });
        SceneItem gun = GameObject.Find("Gun").GetComponent<SceneItem>();
        Inventory inventory = Tagged<Inventory>("Inventory");

        gun.GetThisItemForInventory();
        Panel_GetElement panel = Find<Panel_GetElement>();
        Assert.Equal("Gun", panel.ItemUIShow.sprite.name);
        panel.GetThisElement();
        // Destroyed objects only compare equal to null after a frame, so this step comes before
        // the checks that use the overloaded ==.
        Host.Step(Frame);
        Assert.True(gun == null);
        Assert.True(panel == null);
        Assert.Equal(2, inventory.slotList[0].GetItemID());
        Assert.Equal("手枪", inventory.slotList[0].GetItem().Name);
        Assert.True(Tagged<AudioSource>("AudioSourceEffects").isPlaying);

        // UseItem toggles: the first call selects item 2 and gives the slot the SelectSlot sprite,
        // and the second call on the same slot clears both.
        inventory.UseItem(0);
        Assert.Equal(2, player.playerCurrentSelectItem.ID);
        Assert.Equal("SelectSlot", inventory.slotList[0].GetComponent<UnityEngine.UI.Image>().sprite.name);
        inventory.UseItem(0);
        Assert.Null(player.playerCurrentSelectItem);
        Assert.Equal("Slot", inventory.slotList[0].GetComponent<UnityEngine.UI.Image>().sprite.name);
    }

    [Fact]
    public void AFullInventoryOrAnUnknownItemIsRefused()
    {
        EnterLevel<Player_1>(1, (scene, p) => Inventory<Inventory>(scene, 1));
        Inventory inventory = Tagged<Inventory>("Inventory");

        // With one slot, item 2 fills it, item 1 finds no room and ID 12 is refused, so the slot
        // still holds item 2 with a single child.
        Assert.True(inventory.StoreItem(InventoryManager.Instance.GetItemById(2)));
        Assert.False(inventory.StoreItem(InventoryManager.Instance.GetItemById(1)));
        Assert.False(inventory.StoreItem(InventoryManager.Instance.GetItemById(12)));
        Assert.Equal(2, inventory.slotList[0].GetItemID());
        Assert.Equal(1, inventory.slotList[0].transform.childCount);
    }

    [Fact]
    public void BuyingWithTooFewCoinsShowsTheStoresNoMoneyNotice()
    {
        // With 10 coins the Gun at 20 is refused, and the Axe at 10 spends them down to exactly 0.
        PlayerPrefs.SetInt("PlayerMoney", 10);
        Player_4 player = EnterLevel<Player_4>(4, (scene, p) => Inventory<Inventory>(scene));
        player.OpenStore();
        Level_4_Store store = Find<Level_4_Store>();

        store.Gun.GetComponent<SceneItem>().BuyThisITemForInventory(20);
        Host.Step(Frame);
        Assert.True(store.noMoney.activeSelf);
        Assert.Equal(10, Gold.Money);
        Assert.False(store.Gun == null);
        Assert.Null(Find<Panel_GetElement>());
        store.Axe.GetComponent<SceneItem>().BuyThisITemForInventory(10);
        Assert.Equal(0, Gold.Money);
        Assert.NotNull(Find<Panel_GetElement>());
    }
}
