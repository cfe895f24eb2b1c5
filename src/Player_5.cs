/*
 * Runs the fifth level. Each SendMessages tap adds another scrolling message to a multicast
 * delegate that Update invokes every frame. The third and fourth sends set step to 1 and 2, which
 * PassLevel turns into the sad and tearful images. Sending to the relative spends a coin and sets
 * step 3, which runs the giant bullet-screen finish and shows the pass screen. Sending to the
 * other contacts with a coin available spends it and loses, as do the sixteenth send and a third
 * gun or axe hit.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_5 : Player_Base
{

    #region 信
    public Transform[] Messages;
    /// <summary>
    /// Per-message movers; each send appends one, so a message scrolls from the send that added it
    /// onward.
    /// </summary>
    TimeHelper.FunHandle playMessages;
    int step;       //步骤
    #endregion

    #region 通关前的动画
    public GameObject Sad;
    public GameObject Tears;
    public GameObject passLevelSendMessage;
    #endregion

    #region 收尾
    public GameObject Die;
    public Image Crowd;                 //吃瓜群众
    public GameObject cover;
    public Transform BulletScreen;      //超大弹幕
    public Transform BulletScreenTarget;
    public GameObject passLevel;

    #endregion 

    #region 武器计数器
    int gunAttackCount;
    int axeAttackCount;
    #endregion

    /// <summary>
    /// Starts at -1, so the first send makes it 0; the switch has no case for 0, and that call only
    /// creates the mover for Messages[0].
    /// </summary>
    int messagesIndex = -1;

    public float moveSpeed = 2f;

    public override void Hint()
    {
        Panel_Hint.Hint_1 = "这关的手机好像和之前的不一样";
        Panel_Hint.Hint_2 = "这关的道具栏和之前的不一样";
        Panel_Hint.Hint_3 = "试试看表情变了再去道具栏找东西";
        UIManager.Instance.PushPanel(UIPanelType.Panel_Hint);
    }

    protected override void Update()
    {
        if (invalidAttack)
        {
            TooltipAnimation();
        }
        if (playMessages != null)
        {
            playMessages();
        }

        // Runs every frame and reacts to the current step; step 3 keeps running until the level is
        // left.
        PassLevel();
        if (Input.GetKeyDown(KeyCode.A))
        {
            passLevel.gameObject.SetActive(true);
        }
    }


    public void Bowl()
    {
        InvalidAttack("吃得好饱呀！");
    }

    public void Table()
    {
        InvalidAttack("我只是一个桌子！");
    }


    #region 人物
    public void SendGirlFirend()
    {
        // With under one coin, the purchase is still attempted and nothing else happens; with a
        // coin, it is spent and the level is lost with this reply.
        if (gold.Money < 1)
        {
            BuyThisITemForInventory(1);
            return;
        }
        BuyThisITemForInventory(1);
        Panel_Lost.description = "来自前女友的回信：\n       你丫的神经病吧!";
        Lost();
    }
    public void SendBoyFirend()
    {
        if (gold.Money < 1)
        {
            BuyThisITemForInventory(1);
            return;
        }
        BuyThisITemForInventory(1);
        Panel_Lost.description = "来自好基友的回信：\n       我也是（哭哭）";
        Lost();
    }
    /// <summary>
    /// 验证级父亲大人？
    /// </summary>
    public void SendFather()
    {
        if (gold.Money < 1)
        {
            BuyThisITemForInventory(1);
            return;
        }
        BuyThisITemForInventory(1);
        Panel_Lost.description = "来自父亲大人的回信：\n       你是？";
        Lost();
    }

    public void BuyThisITemForInventory(int money)
    {
        // gold is found by the Gold tag on first use; then Consumption takes the amount.
        if (gold == null)
        {
            gold = GameObject.FindGameObjectWithTag("Gold").GetComponent<Gold>();
        }
        gold.Consumption(money);
    }

    #endregion

    #region 弹幕
    public void SendMessages()
    {
        #region 初始化弹幕
        messagesIndex++;
        Handheld.Vibrate();
        // The delegate is created once and later cases add to it, so every active message moves
        // moveSpeed (2 units) left each frame.
        if (playMessages == null)
        {
            playMessages = delegate ()
            {
                Messages[0].transform.Translate(-moveSpeed, 0, 0);
            };
        }
        #endregion
        #region 弹幕选择
        // Sends 2 to 15 add Messages[1] to Messages[14]; send 3 sets step 1, send 4 sets step 2,
        // and send 16 loses. Further sends push the index past every case.
        switch (messagesIndex)
        {
            case 1:
                playMessages += delegate ()
                {
                    Messages[1].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 2:
                step = 1;
                playMessages += delegate ()
                {
                    Messages[2].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 3:
                step = 2;
                playMessages += delegate ()
                {
                    Messages[3].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 4:
                playMessages += delegate ()
                {
                    Messages[4].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 5:
                playMessages += delegate ()
                {
                    Messages[5].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 6:
                playMessages += delegate ()
                {
                    Messages[6].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 7:
                playMessages += delegate ()
                {
                    Messages[7].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 8:
                playMessages += delegate ()
                {
                    Messages[8].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 9:
                playMessages += delegate ()
                {
                    Messages[9].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 10:
                playMessages += delegate ()
                {
                    Messages[10].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 11:
                playMessages += delegate ()
                {
                    Messages[11].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 12:
                playMessages += delegate ()
                {
                    Messages[12].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 13:
                playMessages += delegate ()
                {
                    Messages[13].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 14:
                playMessages += delegate ()
                {
                    Messages[14].transform.Translate(-moveSpeed, 0, 0);
                };
                break;

            case 15:
                Panel_Lost.description = "弹幕一睁一闭，没了！";
                Lost();
                break;

                #endregion
        }
    }
    #endregion

    /// <summary>
    /// 香蕉皮的标题动画
    /// </summary>
    protected override void TooltipAnimation()
    {
        // Moves the tooltip up 1 unit per frame while it fades; above y = 1500, invalidAttack
        // clears.
        Text_InvalidAttack.transform.Translate(0f, 1f, 0f);
        Text_InvalidAttack.CrossFadeAlpha(0, 0.3f, true);
        if (Text_InvalidAttack.transform.position.y > 1500f)
        {
            invalidAttack = false;
        }
    }

    /// <summary>
    /// 条件通道   只监视条件是否成立
    /// </summary>
    public void SendRelative()
    {
        if (gold.Money < 1)
        {
            BuyThisITemForInventory(1);
            return;
        }
        BuyThisITemForInventory(1);
        // Replaces whatever step the messages set; a later third or fourth send would set it back
        // to 1 or 2.
        step = 3;
    }

    private void PassLevel()
    {
        switch (step)
        {
            case 1:           //消除弹幕增多的状态
                Sad.SetActive(true);
                break;
            case 2:         //消除人类运作的疾苦 与弹幕正常增加的状态
                Tears.SetActive(true);
                passLevelSendMessage.SetActive(true);
                break;
            case 3:                 //超大弹幕
                cover.SetActive(true);
                Crowd.CrossFadeAlpha(1, 1.5f, true);
                // Scrolls the big message left 2 units per frame until it is within 5 units; from
                // then on, Die stays on and the Timer call repeats each frame while step is 3.
                if (Vector3.Distance(BulletScreen.position, BulletScreenTarget.position) < 5f)
                {
                    Die.SetActive(true);
                    TimeHelper.Timer(2, delegate ()
                    {
                        passLevel.SetActive(true);
                    });

                }
                else
                {
                    BulletScreen.Translate(-moveSpeed, 0, 0);
                }
                break;
        }
    }

    #region GunAttack
    public void GunAttack()
    {
        gunAttackCount++;
        InvalidAttack("都说了我是火云邪神~~~没记性！", Resources.Load<AudioClip>("AudioClips/Gun"));
        // Counts persist, so the third gun hit loses; AxeAttack follows the same rule.
        if (gunAttackCount == 3)
        {
            Panel_Lost.description = "反弹！哈哈你炸了";
            Lost();
        }
    }
    #endregion

    #region AxeAttack
    public void AxeAttack()
    {
        axeAttackCount++;
        InvalidAttack("这样就想打死我，太吖天真了!!!", Resources.Load<AudioClip>("AudioClips/Axe"));
        if (axeAttackCount == 3)
        {
            Panel_Lost.description = "叮咣！你是来磨斧头的么？";
            Lost();
        }
    }
    #endregion

}
