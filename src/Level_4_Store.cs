/*
 * Store panel for level 4, with three items to buy and four top-up buttons. OnEnter finds the Gold
 * and Player_Base objects by tag. Each frame, Update first copies any destroyed item object into
 * the player's purchase flags, then destroys any item whose isBuy flag on this store is set. X66,
 * X480, X20 and X15 call TopUpRecharge with a limit and an amount. The over-quota and no-money
 * messages are panels that each call shows or hides.
 */
using UnityEngine;

public class Level_4_Store : BasePanel {

    private Gold gold;

    private Player_Base player;

    [HideInInspector]
    public bool isBuyGun;
    [HideInInspector]
    public bool isBuyAxe;
    [HideInInspector]
    public bool isBuyHand;
    /// <summary>
    /// 枪
    /// </summary>
    public GameObject Gun;
    /// <summary>
    /// 斧子
    /// </summary>
    public GameObject Axe;
    /// <summary>
    /// 持物
    /// </summary>
    public GameObject Hand;
    /// <summary>
    /// 超额完成任务
    /// </summary>
    public GameObject overfulfilTheQuota;
    /// <summary>
    /// 没钱了
    /// </summary>
    public GameObject noMoney;

    /// <summary>
    /// 检测是否购买了该物品
    /// </summary>
    private void TestWhetherToPurchase() {
        // Unity's == null is also true for a destroyed GameObject, so an item removed from the
        // store sets the matching player flag.
        if (Gun == null) player.isBuyGun = true;
        if (Axe == null) player.isBuyAxe = true;
        if (Hand == null) player.isBuyHand = true;
    }

    private void Update() {
        TestWhetherToPurchase();
        HideBuyItem();
    }

    public override void OnEnter () {
        gold = GameObject.FindGameObjectWithTag("Gold").GetComponent<Gold>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Base>();
        HideBuyItem();
    }

    /// <summary>
    /// 右边商品隐藏
    /// </summary>
    private void HideBuyItem() {
        // Nothing in this class sets these public flags; once one is true, the matching item
        // object is destroyed.
        if (isBuyAxe) Destroy(Axe.gameObject);
        if (isBuyGun) Destroy(Gun.gameObject);
        if (isBuyHand) Destroy(Hand.gameObject);
    }

    

    public override void OnExit () {
        //销毁自己
        Destroy(this.gameObject);
	}

    public void X66() {
        TopUpRecharge(9935, 66);
    }

    public void X480() {
        TopUpRecharge(9521, 480);
    }

    public void X20() {
        TopUpRecharge(9981, 20);
    }

    public void X15() {
        TopUpRecharge(9986, 15);
    }

    /// <summary>
    /// 充值
    /// </summary>
    /// <param name="limit">改天再来</param>
    /// <param name="addMoney">增加钱的数量</param>
    private void TopUpRecharge(int limit, int addMoney) {
        if (gold == null)
            gold = GameObject.FindGameObjectWithTag("Gold").GetComponent<Gold>();

        // Example: TopUpRecharge(9935, 66) with Money at 9935 or above toggles the over-quota
        // message and adds nothing; with Money below 9935 it passes 66 to Gold.TopUpRecharge.
        if (gold.Money >= limit) {
            OverfulfilTheQuota();
            return;
        }

        gold.TopUpRecharge(addMoney);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close() {
        // Turns Player_4's gyroscope detection back on before this panel is popped.
        Player_4.isDetectionGyroscope = true;
        UIManager.Instance.PopPanel();
    }

    /// <summary>
    /// 显示或隐藏超额完成任务
    /// </summary>
    public void OverfulfilTheQuota() {
        // Each call flips the message between shown and hidden.
        if (!overfulfilTheQuota.activeInHierarchy) {
            overfulfilTheQuota.SetActive(true);
        } else if (overfulfilTheQuota.activeInHierarchy) {
            overfulfilTheQuota.SetActive(false);
        }
    }

    /// <summary>
    /// 显示或隐藏没钱了
    /// </summary>
    public void NoMoney() {
        if (!noMoney.activeInHierarchy) {
            noMoney.SetActive(true);
        } else if (noMoney.activeInHierarchy) {
            noMoney.SetActive(false);
        }
    }
}
