/*
 * Runs level eight as a step-driven sequence that Update advances every frame through
 * ThisLevelFlowPath. DistanceDetection handles drops: it checks whether the dropped transform lies
 * within 30 units of the target for the given Level8DragMode, then adds items, destroys objects or
 * advances step. Step becomes 1 when the chimney lands on the roof and 2 when the cigarette
 * reaches the mouth. From then on PassLevel runs each frame, easing and turning three props toward
 * their targets. Attack ends the level as lost on the second useless hit with either of two items.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 枚举用于检测上一步操作对象
/// </summary>
public enum Level8DragMode
{
    cigarette,//烟
    chimney,//烟囱
    slotChimney,//检测拖拽物体下面的对象是否为烟囱
    slotCigarette,//检测拖拽物体下面的对象是否为烟
    BottomFloor,//最底层的UI,拖动时不透明
}

/// <summary>
/// 第八关 玩家组件
/// </summary>
public class Player_8 : Player_Base
{
    /// <summary>
    /// Progress read by ThisLevelFlowPath: 0 until the roof chimney is placed, 1 after that drop, 2
    /// after the cigarette reaches the mouth.
    /// </summary>
    private int step;
    public Image Weapon;
    public GameObject WeaponTooltip;//武器工具提示

    public Transform Xiang;
    public Transform Yan;

    public Transform HorizontalChimney;
    public Transform VerticalChimney;

    public Transform Chimney;

    public Transform playermouth;

    public GameObject player_2Dan;

    public GameObject Die;

    public Image Smoke;

    public GameObject CigaretteDialogBox;

    public GameObject Eye;

    public GameObject Cover;

    public GameObject passLevelAudioSource;
    private AudioSource mainAudioSource;

    /// <summary>
    /// 过关对话框
    /// </summary>
    public GameObject passLevel;

    #region 过关动画对象
    public Transform Glasses;
    public Transform DaikinChain;
    public Transform Cigar;

    public Transform GlassesTarget;
    public Transform DaikinChainTarget;
    public Transform CigarTarget;
    #endregion

    /// <summary>
    /// Used as a Lerp factor per second, so at 60 fps each frame closes 1.5/60 = 2.5% of the
    /// remaining gap, slowing as the prop nears its target.
    /// </summary>
    private float glassesMoveSpeed = 1.5f;
    private float daikinChainMoveSpeed = 1.5f;
    private float cigarMoveSpeed = 1.5f;

    /// <summary>
    /// Degrees per second subtracted from each prop's z angle by RotateValueAdd.
    /// </summary>
    private float glassesRotateSpeed = 60;
    private float daikinChainRotateSpeed = 60;
    private float cigarRotateSpeed = 60;

    /// <summary>
    /// Current z angles, captured once by InitRotation and then counted down by RotateValueAdd
    /// before ThisRotate applies them.
    /// </summary>
    private float glassesRotate;
    private float daikinChainRotate;
    private float cigarRotate;
    /// <summary>
    /// Makes InitRotation capture angles and run InitOther only on the first PassLevel frame, even
    /// though PassLevel runs every frame.
    /// </summary>
    private bool isInitRotation = false;


    /// <summary>
    /// Separate counts of useless hits with item 9 and item 11; reaching exactly 2 on either loses
    /// the level.
    /// </summary>
    private int calabashAttackCount = 0;
    private int chimneyAttackCount = 0;

    /// <summary>
    /// 初始化提示
    /// </summary>
    public override void Hint()
    {
        Panel_Hint.Hint_1 = "这关的武器都打不死人";
        Panel_Hint.Hint_2 = "等等，房子好像有些变化";
        Panel_Hint.Hint_3 = "试着把烟囱放到房顶,会有一句奇怪的话可以拖拽";
        UIManager.Instance.PushPanel(UIPanelType.Panel_Hint);
    }

    protected override void Start()
    {
        base.Start();
        // The main-camera object must carry an AudioSource, because InitOther pauses it and the
        // pass timer plays it again.
        mainAudioSource = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>();
    }
    protected override void Update()
    {
        base.Update();

        // Pressing A shows the pass dialog directly, whatever the current step.
        if(Input.GetKeyDown(KeyCode.A))
        {
            passLevel.SetActive(true);
        }
        ThisLevelFlowPath();

        print(HorizontalChimney);
        print(VerticalChimney);
    }


    /// <summary>
    /// 获取武器
    /// </summary>
    public void GetWeapon()
    {
        //播放橡皮擦磁铁音效
        InvalidAttack(string.Empty, Resources.Load<AudioClip>("AudioClips/Erasure"));

        Color color = Weapon.color;
        // The incremented alpha goes only into the new colour, so each call raises it by 0.05;
        // starting from 0 it takes about ten calls to reach the 0.5 threshold.
        Weapon.color = new Color(color.r, color.g, color.b, color.a += 0.05f);
        if(Weapon.color.a >= 0.5f)
        {
            Weapon.GetComponent<SceneItem>().GetThisItemForInventory();
            WeaponTooltip.SetActive(false);
        }
    }

    /// <summary>
    /// 检测当前操作对象是否是要操作的对象
    /// </summary>
    /// <param name="detectionTrans"></param>
    /// <param name="level8DragMode"></param>
    /// <returns></returns>
    public bool DistanceDetection(Transform detectionTrans , Level8DragMode level8DragMode)
    {
        switch (level8DragMode)
        {
            case Level8DragMode.cigarette://点击香烟
                // The "not zero" test rejects an exact overlap, such as the dragged transform
                // being the target itself. Dropping near either of the two cigarette parts
                // collects the item and removes both parts together.
                if (Vector3.Distance(detectionTrans.position, Xiang.position) <= 30 && (Vector3.Distance(detectionTrans.position, Xiang.position) != 0))
                {
                    detectionTrans.GetComponent<SceneItem>().GetThisItemForInventory();
                    Destroy(Xiang.gameObject);
                    Destroy(Yan.gameObject);
                    return true;
                }
                else if (Vector3.Distance(detectionTrans.position, Yan.position) <= 30 && (Vector3.Distance(detectionTrans.position, Yan.position) != 0))
                {
                    detectionTrans.GetComponent<SceneItem>().GetThisItemForInventory();
                    Destroy(Xiang.gameObject);
                    Destroy(Yan.gameObject);
                    return true;
                }
                break;

            case Level8DragMode.chimney://点击烟囱
                // Same rule for the two chimney parts. Once destroyed, HorizontalChimney compares
                // equal to null, which ends the fade in step 0.
                if (Vector3.Distance(detectionTrans.position, HorizontalChimney.position) <= 30 && (Vector3.Distance(detectionTrans.position, HorizontalChimney.position) != 0))
                {
                    detectionTrans.GetComponent<SceneItem>().GetThisItemForInventory();
                    Destroy(HorizontalChimney.gameObject);
                    Destroy(VerticalChimney.gameObject);
                    return true;
                }
                else if (Vector3.Distance(detectionTrans.position, VerticalChimney.position) <= 30 && (Vector3.Distance(detectionTrans.position, VerticalChimney.position) != 0))
                {
                    detectionTrans.GetComponent<SceneItem>().GetThisItemForInventory();
                    Destroy(HorizontalChimney.gameObject);
                    Destroy(VerticalChimney.gameObject);
                    return true;
                }
                break;

            case Level8DragMode.slotChimney://拖拽烟囱
                if (Vector3.Distance(detectionTrans.position, Chimney.position) <= 30 && (Vector3.Distance(detectionTrans.position, Chimney.position) != 0))
                {
                    //在物品选择栏中 将选择的物品去掉
                    if (GameObject.FindGameObjectWithTag("Inventory").GetComponent<Level_8_Inventory>().isSelectList[detectionTrans.GetComponent<Level8_DragUI>().slotNum] == true)
                    {
                        GameObject.FindGameObjectWithTag("Inventory").GetComponent<Level_8_Inventory>().UseItem(detectionTrans.GetComponent<Level8_DragUI>().slotNum);
                    }

                    //对此对象变为显示
                    Color chimneyColor = Chimney.GetComponent<Image>().color;
                    // Making the roof chimney fully opaque shows the placement; step 1 then starts
                    // the smoke.
                    Chimney.GetComponent<Image>().color = new Color(chimneyColor.r, chimneyColor.g, chimneyColor.b, 1);
                    step = 1;
                    Destroy(detectionTrans.gameObject);

                    GameObject.FindGameObjectWithTag("Inventory").GetComponent<Level_8_Inventory>().CigaretteInit();
                    return true;
                }
                break;

            case Level8DragMode.slotCigarette:
                if(Vector3.Distance(detectionTrans.position, playermouth.position) <= 30 && (Vector3.Distance(detectionTrans.position, playermouth.position) != 0))
                {
                    // Step 2 makes the next ThisLevelFlowPath call show the death state and start
                    // PassLevel.
                    step = 2;
                    Destroy(detectionTrans.gameObject);
                    return true;
                }
                break;

            // BottomFloor, and any other mode without a case, never matches.
            default:
                return false;
        }

        return false;
    }


    private void ThisLevelFlowPath()
    {
        switch(step)
        {
            case 0:
                // Step 0 stops once the chimney is destroyed or its Image colour alpha is 1.
                // Otherwise it asks each frame for a 3-second fade of the rendered alpha toward 1
                // that ignores time scale.
                if(HorizontalChimney == null || HorizontalChimney.GetComponent<Image>().color.a == 1)
                {
                    return;
                }
                HorizontalChimney.GetComponent<Image>().CrossFadeAlpha(1, 3, true);
                break;
            case 1:
                // Runs on every frame while step is 1: the smoke fades in over one second and a
                // 1.3-second TimeHelper timer shows the dialog.
                Smoke.CrossFadeAlpha(1, 1, true);

                TimeHelper.Timer(1.3f, delegate () {
                    CigaretteDialogBox.SetActive(true);
                });
                break;
            case 2:
                // Runs every frame while step is 2, so PassLevel keeps advancing the animation.
                player_2Dan.SetActive(false);
                Die.SetActive(true);
                PassLevel();
                break;
            default:
                break;
        }
    }



    #region 这关到点了,目标选择动画实现
    private void InitRotation()
    {
        if (isInitRotation)
        {
            return;
        }

        // localEulerAngles reports z in the 0 to 360 range, so a prop set to -30 in the editor
        // reads as 330 and counts down from there.
        glassesRotate = Glasses.transform.localEulerAngles.z;
        daikinChainRotate = DaikinChain.transform.localEulerAngles.z;
        cigarRotate = Cigar.transform.localEulerAngles.z;
        InitOther();
        isInitRotation = true;
    }

    /// <summary>
    /// 其他方法初始化
    /// </summary>
    private void InitOther()
    {
        // Covers the scene and switches to the pass-level sound; the main music stays paused until
        // the 8-second timer in PassLevel plays it again.
        Cover.SetActive(true);
        passLevelAudioSource.SetActive(true);
        mainAudioSource.Pause();

    }

    /// <summary>
    /// 眼镜动画
    /// </summary>
    private void GlassesAnimation()
    {
        MoveTarget(Glasses, GlassesTarget, glassesMoveSpeed);
        ThisRotate(Glasses, glassesRotate);
    }

    /// <summary>
    /// 大金链动画
    /// </summary>
    private void DaikinChainAnimation()
    {
        MoveTarget(DaikinChain, DaikinChainTarget, daikinChainMoveSpeed);
        ThisRotate(DaikinChain, daikinChainRotate);
    }

    /// <summary>
    /// 雪茄动画
    /// </summary>
    private void CigarAnimation()
    {
        MoveTarget(Cigar, CigarTarget, cigarMoveSpeed);
        ThisRotate(Cigar, cigarRotate);
    }

    /// <summary>
    /// 将所要瞄准的东西 移动到目标点
    /// </summary>
    /// <param name="transformOrigin">原始物品</param>
    /// <param name="transformTarget">目标点</param>
    /// <param name="moveSpeed">移动速度</param>
    private void MoveTarget(Transform transformOrigin, Transform transformTarget,float moveSpeed)
    {
        // Moves only x and y toward the target and keeps z. For example, with a 100-unit gap and a
        // 0.025 factor, this frame moves 2.5 units.
        transformOrigin.position = new Vector3(
                   Mathf.Lerp(transformOrigin.position.x, transformTarget.position.x, moveSpeed * Time.deltaTime),
                    Mathf.Lerp(transformOrigin.position.y, transformTarget.position.y, moveSpeed * Time.deltaTime),
                transformOrigin.position.z);
    }

    private void ThisRotate(Transform transform, float rotateRotate)
    {
        // Overwrites the whole rotation, so any x or y tilt is cleared and z is set to the given
        // angle.
        transform.localEulerAngles = new Vector3(0, 0, rotateRotate);
    }

    private void PassLevel()
    {
        // Initialisation must come before RotateValueAdd so the angles are captured before the
        // first decrement.
        InitRotation();

        RotateValueAdd();


        GlassesAnimation();
        DaikinChainAnimation();
        CigarAnimation();

        //瞄准动画完成 移除当前场景 过关
        TimeHelper.Timer(8, delegate () {
            passLevel.SetActive(true);
            passLevelAudioSource.SetActive(false);
            mainAudioSource.Play();
        });

        //双眼移除
        if (TimeHelper.timer >= 3.3f)
        {
            Eye.SetActive(false);
        }
    }

    /// <summary>
    /// 旋转增量
    /// </summary>
    private void RotateValueAdd()
    {
        //旋转限制
        if (glassesRotate > 2)
        {
            glassesRotate -= Time.deltaTime * glassesRotateSpeed;
        }
        if (daikinChainRotate > 2)
        {
            daikinChainRotate -= Time.deltaTime * daikinChainRotateSpeed;
        }
        if (cigarRotate > 2)
        {
            cigarRotate -= Time.deltaTime * cigarRotateSpeed;
        }
    }
    #endregion

    public  void Attack()
    {
        // Without a selected item, an attack does nothing.
        if (playerCurrentSelectItem == null) {
            return;
        }

        if(playerCurrentSelectItem.ID == 9)
        {
            InvalidAttack("我叫你一声，你敢答应么！");
            calabashAttackCount++;
            // The check uses equality, so a third or later hit with the same item does not call
            // Lost again.
            if (calabashAttackCount == 2)
            {
                // The description must be set before Lost pushes the panel that displays it.
                Panel_Lost.description = "妖怪，还我爷爷！";
                Lost();
            }
        }

        if(playerCurrentSelectItem.ID == 11)
        {
            InvalidAttack("好舒服，再来几下");
            chimneyAttackCount++;
            if (chimneyAttackCount == 2)
            {
                Panel_Lost.description = "打人是不对的";
                Lost();
            }
        }
    }
}
