/*
 * Popup that shows a found item and, on confirm, adds it to the inventory. The static ItemID is
 * set before the panel is pushed. OnEnter shows that item's sprite at 1.5 times its size;
 * GetThisElement stores the item, plays the pickup clip and pops the panel.
 */
using UnityEngine.UI;
using UnityEngine;

public class Panel_GetElement : BasePanel {

    //改变的物品ID
    public static int ItemID;

    //需要显示的图片
    public Image ItemUIShow;

    private Inventory inventory;

    private AudioSource audioSource;
    public AudioClip audioClip;

    public void GetThisElement() {
        Init();
        inventory.StoreItem(InventoryManager.Instance.GetItemById(ItemID));
        audioSource.clip = audioClip;
        audioSource.Play();
        UIManager.Instance.PopPanel();
    }

    private void Init() {
        // The inventory and the effects audio source are found by tag on the first confirm and
        // cached after that.
        if (inventory == null) {
            inventory = GameObject.FindGameObjectWithTag("Inventory").GetComponent<Inventory>();
        }

        if (audioSource == null) {
            audioSource = GameObject.FindGameObjectWithTag("AudioSourceEffects").GetComponent<AudioSource>();
        }
    }

    public override void OnEnter() {
        ItemUIShow.sprite = Resources.Load<Sprite>(InventoryManager.Instance.GetItemById(ItemID).Sprite);
        ItemUIShow.SetNativeSize();
        ItemUIShow.transform.localScale = new Vector3(1.5f, 1.5f, 1);
    }

    public override void OnExit() {
        //销毁
        Destroy(this.gameObject);
    }
}
