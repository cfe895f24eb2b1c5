/*
 * Store panel whose buttons add fixed amounts to the Gold component; when the balance is too high,
 * it refuses the top-up and toggles a notice instead. Close pops the panel, and exiting destroys
 * it.
 */
using UnityEngine;

public class Panel_Store : BasePanel
{
    CanvasGroup canvasGroup;

    private Gold gold;    
    public GameObject overfulfilTheQuota;

    private void Start()
    {
        canvasGroup = GetComponent<CanvasGroup>();
        gold = GameObject.FindGameObjectWithTag("Gold").GetComponent<Gold>();
    }

    public override void OnEnter()
    {

    }

    public override void OnExit()
    {
        Destroy(gameObject);
    }

    public void X66()
    {
        // Each limit plus its amount is 10001, so a top-up is refused when it would push the
        // balance past 10000: with 9934, adding 66 is allowed, but with 9935 it is not.
        TopUpRecharge(9935, 66);
    }

    public void X480()
    {
        TopUpRecharge(9521, 480);
    }

    public void X20()
    {
        TopUpRecharge(9981, 20);
    }

    public void X15()
    {
        TopUpRecharge(9986, 15);
    }

    private void TopUpRecharge(int limit ,int addMoney)
    {
        if (gold == null)
        {
            gold = GameObject.FindGameObjectWithTag("Gold").GetComponent<Gold>();
        }

        if (gold.Money >= limit)
        {            
            OverfulfilTheQuota();
            return;
        }

        gold.TopUpRecharge(addMoney);
    }

    public void Close()
    {       
        UIManager.Instance.PopPanel();
    }

    public void OverfulfilTheQuota()
    {
        if (!overfulfilTheQuota.activeInHierarchy)
        {
            overfulfilTheQuota.SetActive(true);
        }
        else if (overfulfilTheQuota.activeInHierarchy)
        {
            overfulfilTheQuota.SetActive(false);
        }
    }
}
