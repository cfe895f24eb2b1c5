/*
 * Hint shop with three hints priced 5, 10 and 20 gold. Buying a hint shows its text from the
 * matching static Hint string and records the purchase on the player. A hint can be selected only
 * after the hint below it has been bought. The panel is destroyed on exit, so OnEnter rebuilds the
 * bought and selected state from the player's fields through Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Hint : BasePanel {

    private CanvasGroup canvasGroup;
    private Gold gold;

    private Player_Base player;

    public GameObject selectHint_1;
    public GameObject selectHint_2;
    public GameObject selectHint_3;

    //提示 - 大家发挥想象力并享受乐趣！！！
    public static string Hint_1 = null;

    //提示 - 手机有美颜功能哟 ～ 
    public static string Hint_2;

    //提示 - 输入跳跃把水扔太空
    public static string Hint_3;

    public GameObject Panel_Text_1;
    public GameObject Panel_Text_2;
    public GameObject Panel_Text_3;

    /// <summary>
    /// These copy the player's first two purchase flags and gate SelectHint_2 and SelectHint_3;
    /// hint 3 gates nothing, so it has no copy.
    /// </summary>
    private bool isBuyHint_1;
    private bool isBuyHint_2;

    public GameObject NoMoney;

    private void Start() {
        canvasGroup = GetComponent<CanvasGroup>();
        gold = GameObject.FindGameObjectWithTag("Gold").GetComponent<Gold>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Base>();
    }

    public override void OnEnter() {

        if (canvasGroup == null) {
            canvasGroup = GetComponent<CanvasGroup>();
        }
        canvasGroup.alpha = 1;
        canvasGroup.blocksRaycasts = true;
        // OnEnter may run before Start, so it looks up the player here as well when the field is
        // still null.
        if (player == null) {
            player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_Base>();
        }

        Init();
    }

    public override void OnExit() {
        canvasGroup.alpha = 0;
        canvasGroup.blocksRaycasts = false;
        // Turns Player_4's gyroscope detection back on as the panel closes.
        Player_4.isDetectionGyroscope = true;
        Destroy(this.gameObject);
    }

    public void SelectHint_1() {
        selectHint_1.SetActive(true);
        selectHint_2.SetActive(false);
        selectHint_3.SetActive(false);
        player.isSelectHint = 1;
    }

    public void SelectHint_2() {
        // Hint 2 can be selected only after hint 1 is bought, and hint 3 only after hint 2.
        if (!isBuyHint_1) return;
        selectHint_2.SetActive(true);
        selectHint_1.SetActive(false);
        selectHint_3.SetActive(false);
        player.isSelectHint = 2;
    }

    public void SelectHint_3() {
        if (!isBuyHint_2) return;
        selectHint_3.SetActive(true);
        selectHint_1.SetActive(false);
        selectHint_2.SetActive(false);
        player.isSelectHint = 3;
    }

    public void BuyHint_1() {
        if (gold == null)
            gold = GameObject.FindGameObjectWithTag("Gold").GetComponent<Gold>();

        // Example: with Money at 4, the no-money panel opens and nothing is bought; with Money at
        // 5, the purchase goes through and Consumption(5) is called.
        if (gold.Money < 5) {
            NoMoney.SetActive(true);
            return;
        }
        isBuyHint_1 = true ;
        gold.Consumption(5);
        Panel_Text_1.SetActive(true);
        // The hint text is written into the Text component on the panel's first child.
        Panel_Text_1.transform.GetChild(0).GetComponent<Text>().text = Hint_1;
        player.isBuyHint_1 = true;
    }

    public void BuyHint_2() {
        if (gold == null)
            gold = GameObject.FindGameObjectWithTag("Gold").GetComponent<Gold>();

        if (gold.Money < 10) {
            NoMoney.SetActive(true);
            return;
        }
        isBuyHint_2 = true;
        gold.Consumption(10);
        Panel_Text_2.SetActive(true);
        Panel_Text_2.transform.GetChild(0).GetComponent<Text>().text = Hint_2;
        player.isBuyHint_2 = true;
    }

    public void BuyHint_3() {
        if (gold == null)
            gold = GameObject.FindGameObjectWithTag("Gold").GetComponent<Gold>();

        if (gold.Money < 20) {
            NoMoney.SetActive(true);
            return;
        }
        gold.Consumption(20);
        Panel_Text_3.SetActive(true);
        Panel_Text_3.transform.GetChild(0).GetComponent<Text>().text = Hint_3;
        player.isBuyHint_3 = true;
    }

    private void Init() {

        // Purchases are restored before the selection below, because SelectHint_2 and SelectHint_3
        // return early unless the local flags are already set.
        if (player.isBuyHint_1) {
            isBuyHint_1 = true;
            Panel_Text_1.SetActive(true);
            Panel_Text_1.transform.GetChild(0).GetComponent<Text>().text = Hint_1;
        }
        if (player.isBuyHint_2) {
            isBuyHint_2 = true;
            Panel_Text_2.SetActive(true);
            Panel_Text_2.transform.GetChild(0).GetComponent<Text>().text = Hint_2;
        }
        if (player.isBuyHint_3) {
            Panel_Text_3.SetActive(true);
            Panel_Text_3.transform.GetChild(0).GetComponent<Text>().text = Hint_3;
        }
        // An isSelectHint of 1, 2 or 3 selects that hint again; any other value only logs a
        // message.
        switch (player.isSelectHint) {
            case 1:
                SelectHint_1();
                break;
            case 2:
                SelectHint_2();
                break;
            case 3:
                SelectHint_3();
                break;
            default:
                print("索引越界！！！"); break;
        }
    }

    public void Close() {
        UIManager.Instance.PopPanel();
    }

    public void NoMoneyClose() {
        NoMoney.SetActive(false);
    }
}
