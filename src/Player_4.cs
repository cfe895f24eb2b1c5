/*
 * Runs the fourth level, whose Update replaces the base loop. Holding the device flat for three
 * seconds, as read from the gyroscope, passes the level. A shake drops a bomb, and item 8 sets off
 * an explosion that loses. Other items show a spark or palm image and count hits: the third axe or
 * gun hit loses, and the third palm hit plays a slapping sequence before losing. Clearing the
 * static isDetectionGyroscope flag in the store, hint or pause, or setting isDie on losing, halts
 * the flat-device check.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_4 : Player_Base
{

    int step;

    #region 甩
    //加速度
    private float old_y;
    private float new_y;
    private float d_y;
    /// <summary>
    /// Seconds the device has stayed flat; reset on any tilted frame, on Attack and while detection
    /// is off.
    /// </summary>
    private float timer;
    #endregion

    public GameObject Cover;
    Level_4_Store level_4_Store;
    public GameObject Indignant;
    bool indignant;
    bool isDie;
    #region 通关
    bool isPassLevel;
    public GameObject Tortoise;
    public GameObject Die;
    public GameObject passLevel;
    #endregion

    #region 打乌龟
    int axeAttackCount;
    int gunAttackCount;
    int handAttackCount;
    public GameObject PapapaLost;
    bool isPaPaPaLost;
    Text PaPaPaText;
    int i;
    AnimationHelper animationHelper;
    public GameObject palm;
    public GameObject spark;
    bool isPlayImage;
    bool isPlayAnimation;
    #endregion

    #region 引爆魔法阵 炸啊炸啊～～～
    public Transform boomTrans;
    public Transform boomTargetTrans;
    bool isBoomDrop;
    public GameObject explode;
    bool isBoom;
    #endregion

    #region 乌龟拉伸自由 ~~~自行学习
    /// <summary>
    /// Static, so its value is shared by all instances and outlives any one of them; OpenStore,
    /// Hint and Pause clear it.
    /// </summary>
    public static bool isDetectionGyroscope = true;
    Gyroscope gyro;
    Quaternion quatMult;
    Quaternion quatMap;
    GameObject camParent;
    #endregion

    float moveSpeed = 0.1f;

    public void OpenStore()
    {
        isDetectionGyroscope = false;
        UIManager.Instance.PushPanel(UIPanelType.Panel_Store_MainScene_4);
        // The lookup follows the push so the store it opened can be found; InitStore then copies
        // the purchase flags into it and needs a non-null store.
        level_4_Store = FindObjectOfType<Level_4_Store>();
        InitStore(level_4_Store);
    }

    void InitStore(Level_4_Store level_4_Store)
    {
        level_4_Store.isBuyAxe = isBuyAxe;
        level_4_Store.isBuyGun = isBuyGun;
        level_4_Store.isBuyHand = isBuyHand;
    }
    protected override void Start()
    {
        base.Start();
        InitTuoLuoYi();
    }

    protected override void Update()
    {
        // base.Update is not called; the tooltip and hit images run here only while invalidAttack
        // holds.
        if (invalidAttack)
        {
            TooltipAnimation();
            ShowImage();
        }
        BombDetection();
        if (isBoomDrop)
        {
            BoomDrop();
        }

        if (isBoom)
            Boom();
        DetectionGyroscope();
        PaPaPaFunction();
        if (Input.GetKeyDown(KeyCode.A))
        {
            passLevel.gameObject.SetActive(true);
            Destroy(gameObject);
        }

        if (indignant)
        {
            // Called on each frame while indignant; the callback hides the angry image and clears
            // the flag.
            TimeHelper.Timer(1f, delegate ()
            {
                Indignant.SetActive(false);
                indignant = false;
            });
        }
    }

    void Lost()
    {
        // Set before the panel so DetectionGyroscope stops, and a flat device can no longer pass
        // once the level is lost.
        isDie = true;
        UIManager.Instance.PushPanel(UIPanelType.Panel_Lost);
    }
    /// <summary>
    /// 监视陀螺仪，如果翻盖，则结束方法不执行任何步骤
    /// </summary>
    void DetectionGyroscope()
    {
        if (!isDetectionGyroscope)
        {
            timer = 0;
            return;
        }
        if (isDie)
            return;

        // At 60 fps, attitude y must stay within ±0.018 for about 180 straight frames to reach 3
        // seconds; one tilted frame restarts the count.
        if (Mathf.Abs(gyro.attitude.y) <= 0.018f)
        {
            timer += Time.deltaTime;
            if (timer >= 3)
            {
                isPassLevel = true;
            }
        }
        else
        {
            timer = 0;
        }
        if (isPassLevel)
        {
            PassLevel();
        }
    }

    private void BombDetection()
    {
        new_y = Input.acceleration.y;
        // old_y starts at 0, so the first frame compares against 0; a jump above 0.8 drops the
        // bomb.
        d_y = new_y - old_y;
        old_y = new_y;
        if (d_y > 0.8f)
        {
            isBoomDrop = true;
        }

    }

    protected override void TooltipAnimation()
    {
        Text_InvalidAttack.transform.Translate(-3f, 0f, 0f);
        Text_InvalidAttack.CrossFadeAlpha(0, 0.3f, true);
        // Slides the tooltip left 3 units a frame while it fades; past x = -1500, invalidAttack
        // clears, which also stops ShowImage.
        if (Text_InvalidAttack.transform.position.x < -1500f)
        {
            invalidAttack = false;
        }
    }

    public override void Hint()
    {
        isDetectionGyroscope = false;
        Panel_Hint.Hint_1 = "哇！好可爱的小乌龟真想用东西做点什么";
        Panel_Hint.Hint_2 = "这关的道具栏和之前的不一样哦！";
        Panel_Hint.Hint_3 = "让乌龟平躺睡一会儿就好了";
        UIManager.Instance.PushPanel(UIPanelType.Panel_Hint);

    }

    private void PassLevel()
    {
        if (Cover == null)
            return;
        Cover.SetActive(true);
        TimeHelper.ChangeActive(Die, Tortoise);
        // Called each frame while isPassLevel; the callback clears it and destroys this object,
        // which ends its Update.
        TimeHelper.Timer(2, delegate ()
        {
            passLevel.SetActive(true);
            isPassLevel = false;
            Destroy(gameObject);
        });
    }

    public void Attack()
    {
        // Any attack restarts the flat-device timer.
        timer = 0;
        if (playerCurrentSelectItem == null)
        {
            Indignant.SetActive(true);
            indignant = true;
            return;
        }

        if (playerCurrentSelectItem.ID == 8)
        {
            isBoom = true;
            Cover.SetActive(true);
            return;
        }
        else
        {
            InvalidAttack();
            // Zeroes TimeHelper's shared timer and hides leftover images so this hit's image plays
            // from the start.
            TimeHelper.timer = 0;
            spark.SetActive(false);
            palm.SetActive(false);
            AddLostCount();
        }
    }

    void AddLostCount()
    {
        isPlayImage = true;
        isPlayAnimation = true;
        switch (playerCurrentSelectItem.Name)
        {
            case "斧子":
                axeAttackCount++;
                Panel_Lost.description = "不知道龟壳很硬吗？";
                break;
            case "手枪":
                gunAttackCount++;
                Panel_Lost.description = "我的龟壳是防弹壳";
                break;
            case "巴掌":
                handAttackCount++;
                Panel_Lost.description = "禽兽！连乌龟都不放过";
                break;

        }
        // Tested with ==, so only the third axe or gun hit loses; names not in the switch change
        // no count.
        if (axeAttackCount == 3 || gunAttackCount == 3)
        {
            Lost();
        }
        if (handAttackCount == 3)
        {
            // A third palm hit starts PaPaPaFunction rather than losing at once.
            PapapaLost.SetActive(true);
            isPaPaPaLost = true;
        }
    }

    /// <summary>
    /// 专门处理啪啪啪的方法
    /// </summary>
    void PaPaPaFunction()
    {
        if (isPaPaPaLost)
        {
            PaPaPaText = PapapaLost.transform.GetChild(0).GetComponent<Text>();
            // Each run of the callback raises i: at 1 to 3 it appends a slap and plays the sound,
            // and at 4 it hides the overlay and loses.
            TimeHelper.Timer(1, delegate ()
            {
                i++;
                if (i == 4)
                {
                    isPaPaPaLost = false;
                    PapapaLost.SetActive(false);
                    Lost();
                    return;
                }
                PaPaPaText.text += "啪~";
                audioSource.clip = Resources.Load<AudioClip>("AudioClips/SmackFace");
                audioSource.Play();
            });
        }
    }
    /// <summary>
    /// 显示图片
    /// </summary>
    void ShowImage()
    {
        if (isPlayAnimation)
        {
            // Found once on demand; if none exists, the animation is skipped.
            if (animationHelper == null)
            {
                animationHelper = FindObjectOfType<AnimationHelper>();
            }
            if (animationHelper != null)
            {
                animationHelper.PlayOnce();
            }
            isPlayAnimation = false;
        }
        if (isPlayImage)
        {
            // Axe and gun show the spark for 0.3, the palm for 1; the callback clears isPlayImage.
            switch (playerCurrentSelectItem.Name)
            {
                case "斧子":
                    spark.SetActive(true);
                    TimeHelper.Timer(0.3f, delegate ()
                    {
                        spark.SetActive(false);
                        isPlayImage = false;
                    });
                    break;
                case "手枪":
                    spark.SetActive(true);
                    TimeHelper.Timer(0.3f, delegate ()
                    {
                        spark.SetActive(false);
                        isPlayImage = false;
                    });
                    break;
                case "巴掌":
                    palm.SetActive(true);
                    TimeHelper.Timer(1f, delegate ()
                    {
                        palm.SetActive(false);
                        isPlayImage = false;
                    });
                    break;
            }

        }
    }

    public void BoomDrop()
    {
        if (boomTrans == null)
            return;
        if (Vector3.Distance(boomTrans.position, boomTargetTrans.position) > 20f)
        {
            // Accelerating fall of -0.3, -0.7, -1.1 and so on per frame; the bomb stops once
            // within 20 units.
            boomTrans.Translate(0, moveSpeed -= 0.4f, 0);
        }
    }

    private void Boom()
    {
        if (!isBoom)
        {
            return;
        }

        if (!explode.gameObject.activeInHierarchy)
        {
            explode.gameObject.SetActive(true);
        }
        TimeHelper.Timer(1.2f, delegate ()
        {
            Panel_Lost.description = "炸弹也摧毁不了我无敌的信念";
            isBoom = false;
            Lost();

        });
        Vector3 scale = explode.transform.localScale;
        // Grows 3% per frame, about 1.34x after ten frames, until the callback clears isBoom and
        // loses.
        explode.transform.localScale = new Vector3(scale.x * 1.03f, scale.y * 1.03f, scale.z);
    }

    public override void Pause()
    {
        base.Pause();
        isDetectionGyroscope = false;
    }

    #region 乌龟拉伸自由 ~~~自行学习
    public void InitTuoLuoYi()
    {
        // Moves the main camera onto this object, parents this object under it and turns the
        // camera 90° on x. Input.gyro is enabled here so DetectionGyroscope can read attitude.
        camParent = GameObject.FindGameObjectWithTag("MainCamera");
        //指定相机的位置
        camParent.transform.position = transform.position;
        transform.parent = camParent.transform;
        gyro = Input.gyro;
        gyro.enabled = true;
        //旋转相机90度
        camParent.transform.eulerAngles = new Vector3(90, 0, 0);
        //Z轴对称
        quatMult = new Quaternion(0, 0, 1, 0);
    }
    #endregion

}
