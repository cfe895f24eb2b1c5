/*
 * Runs the second level's scripted sequence. Dragging the cloud onto its target lights the sun's
 * rays and starts the umbrella animation, which raises step from 0 to 1. Only then does tapping
 * the fan start the fan, wind and death sequence, which raises step to 2; the pass-level screen
 * then appears and step becomes 3. Five taps on the tower instead start the explosion, which ends
 * in Lost. Update drives every animation frame by frame from the shared step and flag fields, and
 * TimeHelper.Timer callbacks advance them.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

//第二关
public class Player_2 : Player_Base
{
    #region 云/太阳动画
    public Image Clound;                    //云 动画使用
    public Transform CloundTarget;          //云的终点
    public Image ray;                   //太阳光芒
    public Image umbrella;              //伞
    public Image umbrellaText;          //爱是一把暖暖的伞
    public Transform UmbrellaTarget;
    public Image Wind;
    bool isUmbrellaAnimation;       //是否伞动画
    bool isPassLevel;           //是否通关
    public Image ElectricFan;           //风扇
    public Transform ElectricFanTarget; //终点
    public Image Protagonist;           //人物
    public Image Die;           //死亡
    public Image passLevel;     //通关界面
    public GameObject Cover;
    public float alphaSpeed = 0.1f; //光芒透明速度
    public float moveSpeed = 1.5f; //伞爱是一把暖暖的伞上移速度
    /// <summary>
    /// Sequence counter: 0 while the umbrella may animate, 1 once it finishes (unlocks the fan), 2
    /// after the fan sequence, 3 once the pass-level screen is shown.
    /// </summary>
    int step;   //步数
    #endregion

    #region 铁塔/铁塔——地震

    int EarthquakeCount;               //地震计数
    bool isBoom;                       //是否爆炸
    public Image boom;                 //爆炸实例
    public GameObject LeftTower;            //左铁塔
    public GameObject RightTower;           //右铁塔
    public GameObject CollapsedBuilding;    //塌陷建筑
    /// <summary>
    /// Stays true until the Timer callback after the cloud arrives, so the arrival block in Update
    /// repeats on each frame until then.
    /// </summary>
    bool DragClound = true;
    #endregion 


    protected override void Start()
    {
        base.Start();
    }
    #region 无效攻击模块
    public void Sun()
    {
        InvalidAttack("点我干嘛,无聊~~");
    }
    public void TwoDan()
    {
        // A tap made while the cloud is being dragged is ignored.
        if (DragUI_Horizontal_OnePoint.isDrag)
            return;
        InvalidAttack("有本事你点死我吖~~");
    }
    #endregion
    public void Tower()
    {
        InvalidAttack("地震了,快跑啊~~~~~");
        Handheld.Vibrate();
        EarthquakeCount++;
        // The fifth tap sets isBoom, and Update then calls Boom every frame; the first four only
        // vibrate and show the message.
        if (EarthquakeCount >= 5)
            isBoom = true;
    }
    public void CollapsedBuilding_Function()
    {
        InvalidAttack("楼都塌了你还想怎样~~");
    }

    #region 地震炸啊炸
    ///<summary>
    /// 地震动画
    ///</summary>
    void Boom()
    {
        if (!boom.gameObject.activeInHierarchy)
        {
            boom.gameObject.SetActive(true);
            Cover.SetActive(true);
        }
        // Called on every frame while isBoom holds; the callback clears isBoom, which stops these
        // calls, and ends the level via Lost.
        TimeHelper.Timer(4f, delegate ()
        {
            Panel_Lost.description = "全国人民都不希望地震";
            isBoom = false;
            Lost();
        });
        // Reads TimeHelper's shared timer. Up to 2.3 the blast grows 1% per frame, about 1.82x
        // after 60 frames. Past it, the towers are swapped for the collapsed building and the
        // blast is hidden.
        if (TimeHelper.timer <= 2.3f)
        {
            Vector3 scale = boom.transform.localScale;
            boom.transform.localScale = new Vector3(scale.x * 1.01f, scale.y * 1.01f, scale.z);
        }
        else
        {
            LeftTower.SetActive(false);
            RightTower.SetActive(false);
            CollapsedBuilding.SetActive(true);
            boom.gameObject.SetActive(false);
        }
    }
    #endregion


    protected override void Update()
    {
        base.Update();
        if (isBoom)
        {
            Boom();
        }

        // Arrival means within 3 units. Removing the drag component and raycasts keeps the cloud
        // from being moved or tapped again, and the rays fade in over alphaSpeed.
        if (Vector3.Distance(Clound.transform.position, CloundTarget.position) < 3f && DragClound)
        {
            Destroy(Clound.GetComponent<DragUI_Horizontal_OnePoint>());
            Clound.raycastTarget = false;
            ray.CrossFadeAlpha(1, alphaSpeed, true);
            Cover.SetActive(true);
            TimeHelper.Timer(2f, delegate ()
            {
                isUmbrellaAnimation = true;
                DragClound = false;
            });
        }
        // Because of the else-if, the fan sequence only advances on frames when the umbrella
        // branch is not taken.
        if (isUmbrellaAnimation && step == 0)
        {
            umbrellaAnimation();

        }
        else if (isPassLevel)
        {
            PassLevel();
        }
        if (step == 2)
        {
            // The callback raises step to 3, so this block stops.
            TimeHelper.Timer(3, delegate ()
            {
                passLevel.gameObject.SetActive(true);
                step++;
            });
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            passLevel.gameObject.SetActive(true);
        }
    }

    private void umbrellaAnimation()
    {
        // Until within 10 units, the umbrella grows 0.1% per frame and lerps toward the target
        // with t = moveSpeed × deltaTime. For example, 1.5 × 0.02 = 0.03 closes 3% of the
        // remaining gap each frame, so it slows as it nears; z is forced to 0.
        if (Vector3.Distance(umbrella.transform.position, UmbrellaTarget.position) >= 10f)
        {
            Vector3 scale = umbrella.transform.localScale;
            umbrella.transform.localScale = new Vector3(scale.x * 1.001f, scale.y * 1.001f, scale.z);
            umbrella.CrossFadeAlpha(1, 0.3f, true);
            umbrella.transform.position = new Vector3(Mathf.Lerp(umbrella.transform.position.x, UmbrellaTarget.position.x, moveSpeed * Time.deltaTime), Mathf.Lerp(umbrella.transform.position.y, UmbrellaTarget.position.y, moveSpeed * Time.deltaTime), 0);
        }
        else
        {
            umbrellaText.CrossFadeAlpha(1, 0.3f, true);
            // The callback raises step to 1, which ends this animation and unlocks
            // ElectricFanFuction.
            TimeHelper.Timer(1f, delegate ()
            {
                step++;
                isUmbrellaAnimation = false;
                Cover.SetActive(false);
            });
        }
    }

    private void PassLevel()
    {
        ElectricFan.raycastTarget = false;
        // Same slowing lerp at a fixed rate of 2; within 3 units the wind fades in and the
        // umbrella and its text fade out.
        ElectricFan.transform.position = new Vector3(Mathf.Lerp(ElectricFan.transform.position.x, ElectricFanTarget.position.x, 2f * Time.deltaTime), Mathf.Lerp(ElectricFan.transform.position.y, ElectricFanTarget.position.y, 2f * Time.deltaTime), 0f);
        if (Vector3.Distance(ElectricFan.transform.position, ElectricFanTarget.position) < 3)
        {
            Wind.CrossFadeAlpha(1, 0.3f, true);
            umbrella.CrossFadeAlpha(0, 0.3f, true);
            umbrellaText.CrossFadeAlpha(0, 0.3f, true);
            TimeHelper.Timer(2, delegate ()
            {
                Protagonist.CrossFadeAlpha(0, 0.1f, true);
                Die.gameObject.SetActive(true);
                step++;
                isPassLevel = false;

            });
        }

    }
    /// <summary>
    /// 电风扇
    /// </summary>
    public void ElectricFanFuction()
    {
        if (step < 1)
        {
            InvalidAttack("吹呀吹呀~~我的骄傲放纵!!");
            return;
        }
        Cover.SetActive(true);
        isPassLevel = true;
    }


    public override void Hint()
    {
        Panel_Hint.Hint_1 = "今天天气多云为什么还逛街";
        Panel_Hint.Hint_2 = "不要瞎点击东西";
        Panel_Hint.Hint_3 = "人身后好像藏着什么东西";
        UIManager.Instance.PushPanel(UIPanelType.Panel_Hint);
    }
}
