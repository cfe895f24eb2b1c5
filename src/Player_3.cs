/*
 * Runs the third level. Tapping the billboard fades its text in; once it is half visible, it
 * collects the billboard's scene item and sets step to 1. From then on, Update watches the
 * accelerometer, and a sharp jump in y drops the mountain and shows the pass-level screen. A third
 * hit on the billboard or tree with an item, or a hundred plain taps on the character, ends the
 * level via Lost instead.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Player_3 : Player_Base
{
    int step;

    #region 银幕上的血字
    public SceneItem Billboard_SceneItem;
    public Text BillboardText;
    #endregion

    #region 太山

    //加速度
    private float old_y;
    private float new_y;
    private float d_y;
    bool isPassLevel;
    public Transform MountTai;
    public Transform MountTaiTarget;
    public GameObject Die;
    public GameObject twoDanPlaer;
    public GameObject passLevel;
    #endregion

    public GameObject Cover;
    int billboardAttackCount;
    int treeAttackCount;
    int strikeCount = 100;
    float moveSpeed = 0.1f;
    protected override void Update()
    {
        base.Update();
        if (step == 1)
        {
            new_y = Input.acceleration.y;
            // Change in y acceleration since last frame; above 0.8 counts as a shake.
            d_y = new_y - old_y;
            old_y = new_y;
            if (d_y > 0.8f)
            {
                isPassLevel = true;
                Handheld.Vibrate();
            }
        }
        if (isPassLevel)
        {
            Cover.SetActive(true);
            PassLevel();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            passLevel.SetActive(true);
        }

    }

    #region 无效攻击模块
    public void Sun()
    {
        InvalidAttack("点我有什么毛用，不要瞎点!!");
    }
    public void Attack()
    {
        // With no item selected, the tap counts down the 100-tap taunt. The selection is rechecked
        // because AddLostCount reads its Name.
        if (playerCurrentSelectItem == null)
        {
            TwoDan();
        }
        else
        {
            InvalidAttack();
            if (playerCurrentSelectItem == null)
                return;
            AddLostCount();
        }
    }

    void AddLostCount()
    {
        switch (playerCurrentSelectItem.Name)
        {
            case "告示牌":
                billboardAttackCount++;
                Panel_Lost.description = "打！再打几次才尽兴";
                break;
            case "树":
                treeAttackCount++;
                Panel_Lost.description = "打！再打几次才尽兴";
                break;
        }
        // Counts are kept per item; only a third hit with the same item loses.
        if (billboardAttackCount == 3 || treeAttackCount == 3)
        {
            Lost();
        }
    }

    public void TwoDan()
    {
        // The first tap shows 99; the hundredth reaches 0 and loses.
        strikeCount--;
        InvalidAttack("点我呀，再点我" + strikeCount + "次让你过关！!");
        if (strikeCount <= 0)
        {
            Panel_Lost.description = "点完了么？开心么？";
            Lost();
            InvalidAttack("大**，这都信，还有点智商没！!");
        }
    }
    #endregion


    public void Billboard()
    {
        InvalidAttack(string.Empty, Resources.Load<AudioClip>("AudioClips/Erasure"));
        Color color = BillboardText.color;
        // color is a struct copy, so += only changes the local value. Each tap adds 0.05, so from
        // alpha 0 about ten taps reach 0.5.
        BillboardText.color = new Color(color.r, color.g, color.b, color.a += 0.05f);
        if (BillboardText.color.a >= 0.5f && Billboard_SceneItem != null)
        {
            Billboard_SceneItem.GetThisItemForInventory();
            step = 1;
        }
    }

    public void PassLevel()
    {
        if (Vector3.Distance(MountTai.position, MountTaiTarget.position) <= 20f)
        {
            twoDanPlaer.SetActive(false);
            Die.SetActive(true);
            TimeHelper.Timer(2, delegate ()
            {
                passLevel.SetActive(true);
                isPassLevel = false;
            });
        }
        else
        {
            // moveSpeed drops by 0.4 before each use, giving steps of -0.3, -0.7, -1.1 and so on:
            // an accelerating fall that stops within 20 units.
            MountTai.Translate(0, moveSpeed -= 0.4f, 0);
        }
    }

    public override void Hint()
    {
        Panel_Hint.Hint_1 = "这关也一样 不要瞎点！";
        Panel_Hint.Hint_2 = "公告牌上好像有什么字，看不清楚";
        Panel_Hint.Hint_3 = "人固有一死，摇一摇有泰山";
        UIManager.Instance.PushPanel(UIPanelType.Panel_Hint); 
    }

}
