/*
 * Level 1 play logic: the user removes three sleep marks in order to wake the sleeper, then fires
 * item ID 2 repeatedly, and each shot swaps the quilt and blood-mark sprites. A final attack sets
 * the dying sprite. Progress is kept in step. Wrong items, or any attack before waking, count as
 * misuse, and three misuses with one item call Lost. Once step reaches 12, Update shows the
 * passLevel image through TimeHelper.
 */
using UnityEngine;
using UnityEngine.UI;

//第一关人物
public class Player_1 : Player_Base
{    
    public Image headImage;     //头部
    public AudioSource AudioSource_Snore;
    public GameObject HeadAnimation;     //头部ZZZ
    public Image quilt;
   
    /// <summary>
    /// Progress counter: 1 after waking, 2 to 11 across the ten gun shots, and 12 after the final
    /// attack.
    /// </summary>
    private float step;
    /// <summary>
    /// Number of sleep marks removed so far; it gates Button_Z2 and Button_Z1.
    /// </summary>
    private float zCount;

    /// <summary>
    /// -1 before the first shot, then 0 to 5 to pick the next sprite; after 5 it wraps back to 1.
    /// </summary>
    private int genitalsState=-1;//阴茎血痕

    AudioClip gunAudioClip;
    public Image GenitalsImage;
    private Sprite genitals_1, genitals_2, genitals_3, genitals_4, genitals_5;//阴茎血痕

    public Image blood;

    public Image passLevel;

    private int axeAttackCount;
    private int iphoneAttackCount;
    private int gunAttackCount;
    private int shoeAttackCount;

    protected override void Start()
    {
        base.Start();

        TimeHelper.timer = 0;
        //血痕初始化
        genitals_1 = Resources.Load<Sprite>("Level_1/Genitals_1");
        genitals_2 = Resources.Load<Sprite>("Level_1/Genitals_2");
        genitals_3 = Resources.Load<Sprite>("Level_1/Genitals_3");
        genitals_4 = Resources.Load<Sprite>("Level_1/Genitals_4");
        genitals_5 = Resources.Load<Sprite>("Level_1/Genitals_5");

        gunAudioClip = Resources.Load<AudioClip>("AudioClips/Gun");
    }

    protected override void Update()
    {
        if (invalidAttack)
        {
            TooltipAnimation();
        }
        
        // Once the final attack lifts step to 12, TimeHelper is asked to show the pass image after
        // 2.
        if (step >= 12)
        {
            TimeHelper.Timer(2, () =>
            {
                passLevel.gameObject.SetActive(true);
            });                       
            step++;
        }

        // Pressing A shows the pass image at once, with no progress check.
        if (Input.GetKeyDown(KeyCode.A))
        {
            passLevel.gameObject.SetActive(true);
        }
    }

    //清除睡觉和ZZZZ
    public void ClearSleep(GameObject zObj)
    {
        // The marks must go Z3, Z2, Z1: Z2 needs one mark already removed and Z1 needs two, and an
        // early click returns without removing anything.
        switch (zObj.name)
        {
            case "Button_Z3"://朦胧
                Destroy(zObj.gameObject);
                zCount++;
                break;
            case "Button_Z2"://快醒了
                if (zCount<0.9f)
                {
                    return;
                }
                Destroy(zObj.gameObject);
                zCount++;
                break;
            case "Button_Z1"://醒了
                if (zCount < 1.9f)
                {
                    return;
                }
                Destroy(zObj.gameObject);
                // Waking stops the ZZZ animation and the snoring and moves step from 0 to 1, which
                // unlocks Quilt and gun attacks.
                HeadAnimation.SetActive(false);
                headImage.sprite = Resources.Load<Sprite>("Level_1/Snicker");
                AudioSource_Snore.Pause();
                step++;
                break;              
        }
    }

    //清除被子和血痕
    public void Quilt()
    {
        // Nothing happens until the sleeper is awake, meaning step is 1 or more.
        if (step < 0.9f)
        {
            return;
        }
        quilt.sprite = Resources.Load<Sprite>("Level_1/BadQuilt");
        if (genitalsState == -1)
        {
            genitalsState = 0;
        }
        switch (genitalsState)
        {

            // The first shot only plays the sound; the blood-mark image appears from the second
            // shot onward.
            case 0://第一枪清除
                audioSource.clip = gunAudioClip;
                audioSource.Play();
                genitalsState++;
                step++;
                break;
            case 1://第二枪清除
                audioSource.clip = gunAudioClip;
                audioSource.Play();
                GenitalsImage.color = Color.white;
                GenitalsImage.sprite = genitals_1;
                GenitalsImage.SetNativeSize();
                genitalsState++;
                step++;
                break;
            case 2://第三枪清除
                audioSource.clip = gunAudioClip;
                audioSource.Play();
                GenitalsImage.sprite = genitals_2;
                genitalsState++;
                GenitalsImage.SetNativeSize();
                step++;
                break;
            case 3://第四枪清除
                audioSource.clip = gunAudioClip;
                audioSource.Play();
                GenitalsImage.sprite = genitals_3;
                genitalsState++;
                GenitalsImage.SetNativeSize();
                step++;
                break;
            case 4://第五枪清除
                audioSource.clip = gunAudioClip;
                audioSource.Play();
                GenitalsImage.sprite = genitals_4;
                genitalsState++;
                GenitalsImage.SetNativeSize();
                step++;
                break;
            case 5://第六枪清除
                audioSource.clip = gunAudioClip;
                audioSource.Play();
                GenitalsImage.sprite = genitals_5;
                // Wrapping to 1 makes the next shot restart at genitals_1; counting from waking,
                // the tenth shot brings step to 11.
                genitalsState =1;//循环
                GenitalsImage.SetNativeSize();
                step++;
                break;
        }
    }

    /// <summary>
    /// 攻击人体
    /// </summary>
    public void Attack()
    {
        // Without a selected item, the attack is ignored and counts as nothing.
        if (playerCurrentSelectItem==null)
        {
            return;
        }

        if (step >= 12)
        {
            return;
        }

        // At step 11, after ten shots, any selected item delivers the final blow: the Die sprite
        // and blood appear and step becomes 12.
        if (step >= 11)
        {
            headImage.sprite = Resources.Load<Sprite>("Level_1/Die");
            blood.gameObject.SetActive(true);
            step++;
        }
        else if (step > 0.9f)
        {           
            // Once awake, only item ID 2 counts as a shot; any other item is recorded as misuse
            // and shown as invalid.
            if (playerCurrentSelectItem.ID == 2)//枪
            {
                Quilt();
            }
            else
            {   
                
                if (playerCurrentSelectItem == null)
                {
                    return;
                }
                AddLostCount();
                InvalidAttack();
            }       
        }
        else
        {
            // Before waking, every attack is invalid whatever the item.
            InvalidAttack();
            if (playerCurrentSelectItem == null)
            {
                return;
            }
            AddLostCount();
        }
    }

    private void AddLostCount()
    {
        // Counters are kept per item name, and each case also sets the lose-screen text; names not
        // listed change nothing.
        switch (playerCurrentSelectItem.Name)
        {
            case "斧子":                          
                    axeAttackCount++;
                    Panel_Lost.description = "叮叮叮，我有金刚不坏之身";
                break;
            case "手枪":
                    gunAttackCount++;
                    Panel_Lost.description = "听说，火云邪神能接住子弹";
                break;
            case "手机":
                    iphoneAttackCount++;
                    Panel_Lost.description = "iPhone100都杀不死我何况这山寨机";
                break;
            case "鞋子":
                    shoeAttackCount++;
                    Panel_Lost.description = "咦，你个龟孙。幸好我闻不见，差点臭死我";
                break;           

        }

        // Three misuses with any single item lose the level, so mixing items delays it: two axe
        // and two shoe attempts do not.
        if (axeAttackCount == 3 || gunAttackCount == 3 || iphoneAttackCount == 3 || shoeAttackCount == 3)
        {
            Lost();
        }

    }

    //提示
    public override void Hint()
    {
        Panel_Hint.Hint_1 = "别让他睡觉！";
        Panel_Hint.Hint_2 = "看看柜子有什么好东西";
        Panel_Hint.Hint_3 = "那个暂停键好像是假的吧";
        UIManager.Instance.PushPanel(UIPanelType.Panel_Hint);        
    }

    /// <summary>
    /// 打开暂停面板
    /// </summary>
    public override void Pause()
    {
        // Pausing is blocked while either drag helper reports an active drag.
        if (!DragUI_Horizontal_OnePoint.isDrag&&!DragUI_Vertical_OnePoint.isDrag)
        {
            HeadAnimation.SetActive(false);
            pauseImage.sprite = Resources.Load<Sprite>("Level_1/Pause");
            UIManager.Instance.PushPanel(UIPanelType.Panel_Pause);
        }                      
    }    
}
