/*
 * Runs a puzzle level in which the step counter must reach 3 before the character's death
 * animation plays and the pass-level object appears. Dragging the cloud within 3 units of the sun
 * adds one step. Fading the billboard text in until its item is picked up adds another. Blowing
 * into the microphone adds more, but the microphone is only polled once step reaches 2. Update
 * polls all three checks every frame, and taps on the character or on wrong scene items feed
 * counters that end in Lost.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Player_6 : Player_Base
{
    /// <summary>
    /// Raised by the cloud, billboard and microphone checks in whatever order they happen; at 2
    /// microphone polling starts and at 3 the death effect starts.
    /// </summary>
    int step = 0;

    public SceneItem Billboard_SceneItem;

    public Text BillboardText;

    public GameObject Die;

    public GameObject TwoDanPlayer;

    public GameObject passLevel;

    public GameObject Cover;

    public Transform Cloud;

    public Transform sun;

    /// <summary>
    /// Latch so the cloud-sun event fires once even though DetectionCloud runs every frame.
    /// </summary>
    bool isCloudDetection;

    int billboardAttackCount, treeAttackCount;

    bool isPlayPassLevelText;

    float moveSpeed = 0.1f;

    protected override void Update()
    {
        base.Update();

        // Pressing A activates the pass-level object directly, without any of the steps.
        if (Input.GetKeyDown(KeyCode.A))
        {
            passLevel.SetActive(true);
        }
        DetectionCloud();
        DeathEffect();
        MicrophoneDetection();
    }

    /// <summary>
    /// 与太阳进行碰撞检测
    /// </summary>
    void DetectionCloud()
    {
        if (Vector3.Distance(Cloud.transform.position, sun.position) < 3 && !isCloudDetection)
        {
            // Removing the drag component pins the cloud over the sun, so it cannot be dragged
            // away once the event has fired.
            Destroy(Cloud.GetComponent<DragUI_Horizontal_OnePoint>());
            InvalidAttack("天阴了~");
            step++;
            isCloudDetection = true;
        }
    }

    public void Sun()
    {
        InvalidAttack("我再也不是第三关的太阳了");
    }

    /// <summary>
    /// 播放攻击
    /// </summary>
    public void Attack()
    {
        // With nothing selected the tap counts toward the TwoDan countdown; with an item selected
        // it counts as a hit on that item.
        if (playerCurrentSelectItem == null)
        {
            TwoDan();
        }
        else
        {
            InvalidAttack();
            // The selection is checked again after InvalidAttack, and the method stops if it is
            // null by then, because AddLostCount reads its Name.
            if (playerCurrentSelectItem == null)
            {
                return;
            }
            AddLostCount();
        }
    }

    /// <summary>
    /// 播放没有太大伤害的，用来迷惑玩家的
    /// </summary>
    private void AddLostCount()
    {
        // Each object keeps its own count, and other names change nothing; the third hit on either
        // one calls Lost, e.g. billboard at 3 with tree at 1.
        switch (playerCurrentSelectItem.Name)
        {
            case "告示牌":
                billboardAttackCount++;
                Panel_Lost.description = "不疼不痒，刚刚好";
                break;
            case "树":
                treeAttackCount++;
                Panel_Lost.description = "不疼不痒，刚刚好";
                break;
        }

        if (billboardAttackCount == 3 || treeAttackCount == 3)
        {
            Lost();
        }
    }
    int strikeCount = 100;
    /// <summary>
    /// 2B没有赢的机会
    /// </summary>
    public void TwoDan()
    {
        // strikeCount starts at 100, so the 100th tap makes it 0 and loses; further taps keep it
        // at or below 0 and call Lost again.
        strikeCount--;
        InvalidAttack("点我呀，再点我" + strikeCount + "次让你过关！!");
        if (strikeCount <= 0)
        {
            Panel_Lost.description = "点完了么？开心么？";
            Lost();
            InvalidAttack("吃一堑长一智啊少年！!");
        }
    }

    /// <summary>
    /// 告示牌消失了露出右上角小黄鸡
    /// </summary>
    public void Billboard()
    {
        InvalidAttack(string.Empty, Resources.Load<AudioClip>("AudioClips/Erasure"));
        Color color = BillboardText.color;
        // Each call raises alpha by 0.05, so from fully clear it takes ten taps to reach 0.5.
        // Only the tap that still finds the item grants it and adds to step.
        BillboardText.color = new Color(color.r, color.g, color.b, color.a += 0.05f);
        if (BillboardText.color.a >= 0.5f && Billboard_SceneItem != null)
        {
            Billboard_SceneItem.GetThisItemForInventory();
            step++;
        }
    }

    public override void Hint()
    {
        Panel_Hint.Hint_1 = "云是可以移动的";
        Panel_Hint.Hint_2 = "和第三关的过法差不多";
        Panel_Hint.Hint_3 = "用“口气”吹死它";
        UIManager.Instance.PushPanel(UIPanelType.Panel_Hint);
    }

    /// <summary>
    /// 死亡动画
    /// </summary>
    void DeathEffect()
    {
        if (step < 3)
        {
            return;
        }

        Cover.SetActive(true);
        TwoDanPlayer.SetActive(false);
        Die.SetActive(true);

        // Runs every frame once step is 3, so the swing, rise and shrink all advance per frame
        // rather than per second.
        RotateValueAdd();
        MoveToTarget(MobilityController);
        ThisRotateAround(RotationControllers);
        ReduceScale(Die.transform);

        // isPlayPassLevelText keeps the farewell line to a single showing after TimeHelper.timer
        // reaches 4.5.
        if (TimeHelper.timer >= 4.5f && !isPlayPassLevelText)
        {
            InvalidAttack("我还会回来的~~~");
            isPlayPassLevelText = true;
        }
        TimeHelper.Timer(6, () => { passLevel.SetActive(true); });
    }

    public Transform MobilityController;

    public Transform RotationControllers;

    /// <summary>
    /// Swing limits in degrees for moveRotation.
    /// </summary>
    float LeftAngle = -80;

    float RightAngle = 80;

    /// <summary>
    /// 向上移动的速度
    /// </summary>
    float MoveSpeed = 5;

    /// <summary>
    /// 移动的角度
    /// </summary>
    float moveRotation = 0;

    /// <summary>
    /// 旋转速度
    /// </summary>
    float RotateSpeed = 170;

    /// <summary>
    /// 缩小速度
    /// </summary>
    float ScaleSpeed = 0.99f;

    bool isLeftRotate = true;

    /// <summary>
    /// 想某方向前进指定距离
    /// </summary>
    void MoveToTarget(Transform transform)
    {
        // Moves 5 units per frame along the local up axis, not scaled by deltaTime, so the speed
        // depends on frame rate.
        transform.Translate(0, MoveSpeed, 0);
    }

    /// <summary>
    /// 当前物体进行晃动
    /// </summary>
    void ThisRotateAround(Transform transform)
    {
        transform.localEulerAngles = new Vector3(0, 0, moveRotation);
    }

    /// <summary>
    /// 通过记录单位时间进行值的增减
    /// </summary>
    void RotateValueAdd()
    {
        // The limits are tested before moving, so the angle can pass them by one frame's step
        // before turning back; at 170 degrees per second a full swing from -80 to 80 takes about
        // 0.94 s.
        if (moveRotation < LeftAngle)
        {
            isLeftRotate = false;
        }
        if (moveRotation > RightAngle)
        {
            isLeftRotate = true;
        }
        if (isLeftRotate)
        {
            moveRotation -= Time.deltaTime * RotateSpeed;
        }
        if (!isLeftRotate)
        {
            moveRotation += Time.deltaTime * RotateSpeed;
        }
    }

    /// <summary>
    /// 缩小大小
    /// </summary>
    void ReduceScale(Transform transform)
    {
        Vector3 scale = transform.localScale;
        // Multiplies x and y by 0.99 per frame and keeps z; after 100 frames x and y are about
        // 0.37 of their start.
        transform.localScale = new Vector3(scale.x * ScaleSpeed, scale.y * ScaleSpeed, scale.z);
    }

    string device;
    AudioClip micRecord;
    float volume;
    protected override void Start()
    {
        base.Start();
        // With no microphone there is nothing to record, and the blow step never comes.
        if (Microphone.devices.Length == 0)
        {
            return;
        }
        device = Microphone.devices[0];
        // Records from the first device into a looping 999-second clip at 500 Hz.
        micRecord = Microphone.Start(device, true, 999, 500);

    }
    void MicrophoneDetection()
    {
        if (step < 2)
        {
            return;
        }
        volume = GetMaxVolume();
        // Samples lie in -1 to 1, so only a peak above 0.9, near full scale, counts; there is no
        // latch, so each frame above it adds to step again.
        if (volume > 0 && volume < 1.001f && volume > 0.9f)
        {
            step++;
        }
    }
    float GetMaxVolume()
    {
        float maxvolume = 0f;
        float[] waveData = new float[128];                         //解析用的数组
        // Start index of the newest 128 samples; while fewer have been written, or just after the
        // clip loops back, it is negative and 0 is returned.
        int micPosition = Microphone.GetPosition(device) - 128 + 1; //从麦克风获取数据
        if (micPosition < 0)
        {
            return 0;
        }
        micRecord.GetData(waveData, micPosition);                   //获取效到的数据并填充进数组中

        for (int i = 0; i < 128; i++)
        {        //输出128个样本的最大值
            float wavePeak = waveData[i];
            // Only positive peaks are kept, so a window of all negative samples gives 0.
            if (maxvolume < wavePeak)
            {
                maxvolume = wavePeak;
            }
        }
        return maxvolume;
    }
}
