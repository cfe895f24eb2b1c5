/*
 * Keeps one static coin balance shared by all instances, starting at 100. The balance is shown in
 * moneyText and saved under the PlayerPrefs key PlayerMoney. OnEnable reloads the saved value.
 * Spending or topping up either shows a warning child or updates the text and the saved value.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gold : MonoBehaviour{
	static int money=100;
	public Text moneyText;

	public int Money
	{
		get{
			return money;
		}
	}

    /// <summary>
    /// 钱消耗
    /// </summary>
    /// <param name="money"></param>
    public void Consumption(int money)
    {
        // The parameter shadows the static field, hence Gold.money; on a shortfall child 1 is
        // shown and the balance is unchanged.
        if (Gold.money < money)
        {
            //对金币不足进行的提示
            transform.GetChild(1).gameObject.SetActive(true);
            return;
        }
        else
        {
            Gold.money -= money;
            moneyText.text = Gold.money.ToString();
            PlayerPrefs.SetInt("PlayerMoney", Gold.money);
        }
    }

    public void TopUpRecharge(int money)
    {
        // Caps the balance at 10000: with 9990 held, adding 20 gives 10010, which is refused and
        // shows child 0.
        if (Gold.money + money >= 10001)
        {
            //对金币超出上限进行的提示
            transform.GetChild(0).gameObject.SetActive(true);
            return;
		}
        else
        {
            Gold.money += money;
            moneyText.text = Gold.money.ToString();
            PlayerPrefs.SetInt("PlayerMoney", Gold.money);
        }
       
    }

    public void Init()
    {
        if (PlayerPrefs.HasKey("PlayerMoney"))
        {
            money = PlayerPrefs.GetInt("PlayerMoney");
        }
       
        moneyText.text = money.ToString();
    }

    private void OnEnable()
    {
        Init();
    }

    public void Close(GameObject gameObject)
    {
        gameObject.SetActive(false);
    }
}
