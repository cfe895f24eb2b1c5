/*
 * Runs a level where the character's HP rises as skills hit it, and Skill4_Attack drops HP to zero
 * and turns on Cover, which leads to the pass-level object. Skills are built by dragging. Top-row
 * labels merge into level 2 and 3 sprites through the label DistanceDetection overload, and
 * bottom-slot items add their per-type levels through the slot overload. When both rows are maxed,
 * a drag onto BottomSlotSkill_3 reveals BottomSlotSkill_4. AddBlood sets growth stages that
 * AddPlayerState animates frame by frame, reaching 100 HP loses, and a bomb falls when the phone
 * is jerked upward or S is held.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player_7 : Player_Base
{
    public Transform invalidAttackTrans;

    /// <summary>
    /// Bomb fall velocity; BoomDrop lowers it by 0.4 before each move, so the moves are -0.3, -0.7,
    /// -1.1 units and so on.
    /// </summary>
    float moveSpeed = 0.1f;

    /// <summary>
    /// 炸药是否传下计算
    /// </summary>
    bool isBoomDrop;

    public GameObject PassLevel;
    /// <summary>
    /// Vertical acceleration from the last frame and its frame-to-frame change, used by
    /// BombDetection.
    /// </summary>
    float old_y, new_y, d_y;

    public Transform boomTrans;

    public Transform boomTargetTrans;

    /// <summary>
    /// HP starts at 10; Skill3_Attack adds 30, so three uses go 40, 70, 100 and the third loses.
    /// </summary>
    int blood = 10;

    public Level_4_Store level_4_Store;

    public Image player_2Dan;

    public Transform player_2DanEffects;

    public GameObject player_2DanEffectsImage;

    bool isChangePlayerState;

    public Text playerBlood;

    int addPlayerStateCount;

    public Transform LabelSkill_1;
    public Transform LabelSkill_2;
    public Transform LabelSkill_3;
    public Transform LabelSkill_4;

    public Transform SlotSkill_1;
    public Transform SlotSkill_2;
    public Transform SlotSkill_3;
    public Transform SlotSkill_4;

    public Transform BottomSkill;
    public Sprite SkillLevel_2;
    public Sprite SkillLevel_3;

    public Image BottomSlotSkill_3;
    public Image BottomSlotSkill_4;

    /// <summary>
    /// Merge levels are held per skill type and looked up by sprite name, so all items showing the
    /// same sprite share one level.
    /// </summary>
    int AxeLevel = 1;
    int BoomLevel = 1;
    int HandLevel = 1;
    int GunLevel = 1;

    int currentSkillLevel;

    /// <summary>
    /// isLabelMax is set when a label reaches level 3 and isSlotMax when a slot merge reaches level
    /// 4; both are needed before the ultimate drag is checked.
    /// </summary>
    bool isSlotMax, isLabelMax;

    public GameObject Die;
    public GameObject Cover;

    public override void Hint()
    {
        Panel_Hint.Hint_1 = "技能是可以移动的";
        Panel_Hint.Hint_2 = "道具栏是可以移动的";
        Panel_Hint.Hint_3 = "想杀死我你要学会融合一切";
        UIManager.Instance.PushPanel(UIPanelType.Panel_Hint);
    }

    protected override void Start()
    {
        base.Start();
        // textPosition is inherited; it is set to this transform's position here and again after
        // each growth stage finishes.
        textPosition = invalidAttackTrans.position;
    }

    protected override void Update()
    {
        base.Update();

        if (Input.GetKeyDown(KeyCode.A))
        {
            PassLevel.SetActive(true);
        }

        BombDetection();
        // isBoomDrop is never cleared, so once set the bomb keeps moving every frame until it is
        // within 20 units of the target.
        if (isBoomDrop || Input.GetKey(KeyCode.S))
        {
            BoomDrop();
        }
        AddPlayerState();

        // Cover is turned on by Skill4_Attack; from then on each frame hands the pass-level
        // activation to TimeHelper.Timer with a 3.5-second delay.
        if (Cover.activeInHierarchy)
        {
            TimeHelper.Timer(3.5f, () => { PassLevel.SetActive(true); });
        }
        if (TimeHelper.timer >= 2f)
        {
            // Once TimeHelper.timer reaches 2, the growth effect is hidden and the death object
            // shown, repeated on every later frame.
            player_2DanEffects.gameObject.SetActive(false);
            Die.SetActive(true);
        }
    }
    void BombDetection()
    {
        // A rise of more than 0.8 in acceleration.y between two frames counts as an upward jerk of
        // the phone and latches the bomb drop.
        new_y = Input.acceleration.y;
        d_y = new_y - old_y;
        old_y = new_y;
        if (d_y > 0.8f)
        {
            isBoomDrop = true;
        }
    }

    public void BoomDrop()
    {
        if (boomTrans == null)
        {
            return;
        }

        // Distance is checked before moving, so the last move can carry the bomb past the 20-unit
        // mark.
        if (Vector3.Distance(boomTrans.position, boomTargetTrans.position) > 20)
        {
            boomTrans.Translate(0, moveSpeed -= 0.4f, 0);
        }
    }

    public void OpenStore()
    {
        UIManager.Instance.PushPanel(UIPanelType.Panel_Store_MainScene_4);
        // The store component is looked up by its Store tag after the panel is pushed and cached
        // in the field for later openings.
        if (level_4_Store == null)
        {
            level_4_Store = GameObject.FindGameObjectWithTag("Store").GetComponent<Level_4_Store>();
        }
        InitStore(level_4_Store);
    }
    void InitStore(Level_4_Store level_4_Store)
    {
        // Copies the inherited purchase flags into the store each time it opens.
        level_4_Store.isBuyAxe = isBuyAxe;
        level_4_Store.isBuyGun = isBuyGun;
        level_4_Store.isBuyHand = isBuyHand;
    }

    public void AddBlood(int addAmount)
    {
        blood += addAmount;
        // Clamped at 0 so Skill4_Attack's -9999 shows HP:0.
        if (blood <= 0)
        {
            blood = 0;
        }
        playerBlood.text = "HP:" + blood.ToString();
        // Thresholds are checked lowest first, so the highest one reached wins; e.g. 70 HP sets
        // stage 2. Lowering HP never resets the stage.
        if (blood >= 30)
        {
            addPlayerStateCount = 1;
            isChangePlayerState = true;
        }
        if (blood >= 60)
        {
            addPlayerStateCount = 2;
            isChangePlayerState = true;
        }
        if (blood >= 90)
        {
            addPlayerStateCount = 3;
            isChangePlayerState = true;
        }
        if (blood >= 100)
        {
            Panel_Lost.description = "再多的技能也抵挡不住我强大的内心";
            Lost();
        }
    }

    void AddPlayerState()
    {
        if (!isChangePlayerState)
        {
            return;
        }
        // Grows the effect 1% per frame until its y scale reaches the stage target (0.65, 0.8, 1),
        // showing the effect image meanwhile; e.g. from 0.5, reaching 0.65 takes 27 growth frames.
        // Then the main image returns and the flag clears.
        switch (addPlayerStateCount)
        {
            case 1:
                if (player_2DanEffects.transform.localScale.y >= 0.65f)
                {
                    Show2DanImage();
                    textPosition = invalidAttackTrans.position;
                    isChangePlayerState = false;
                    return;
                }
                Hide2DanImage();
                Play2DanAddScale();
                break;
            case 2:
                if (player_2DanEffects.transform.localScale.y >= 0.8f)
                {
                    Show2DanImage();
                    textPosition = invalidAttackTrans.position;
                    isChangePlayerState = false;
                    return;
                }
                Hide2DanImage();
                Play2DanAddScale();
                break;
            case 3:
                if (player_2DanEffects.transform.localScale.y >= 1f)
                {
                    Show2DanImage();
                    textPosition = invalidAttackTrans.position;
                    isChangePlayerState = false;
                    return;
                }
                Hide2DanImage();
                Play2DanAddScale();
                break;
        }
    }

    void Play2DanAddScale()
    {
        Vector3 scale = player_2DanEffects.transform.localScale;
        player_2DanEffects.localScale = new Vector3(scale.x * 1.01f, scale.y * 1.01f, scale.z);
    }
    void Hide2DanImage()
    {
        player_2DanEffectsImage.SetActive(true);
        player_2Dan.gameObject.SetActive(false);
    }
    void Show2DanImage()
    {
        player_2DanEffectsImage.SetActive(false);
        player_2Dan.gameObject.SetActive(true);
    }

    /// <summary>
    /// 获得当前的道具等级用来组合技能
    /// </summary>
    public int CurrentSkillLevel
    {
        get { return currentSkillLevel; }
        // The setter is empty, so assignments through the property are dropped; the field is
        // written directly.
        private set { }
    }

    /// <summary>
    /// 进行拖拽道具列表的碰撞检测
    /// </summary>
    public bool DistanceDetection(Transform detectionTrans, bool isLabelSkill,ref int currentSkillLevel)
    {
        // The caller's level is stored in the field, which the private overloads read and update.
        this.currentSkillLevel = currentSkillLevel;
        // false means a bottom-slot item, tested against the four slots with the 20-unit rule;
        // true means a top label, tested against the four labels with the 50-unit rule. The first
        // target that matches wins.
        if (!isLabelSkill)
        {
         
            ///第二次的道具碰撞
            if (DistanceDetection(detectionTrans, SlotSkill_1, true, ref currentSkillLevel))
            {
                return true;
            }
            if (DistanceDetection(detectionTrans, SlotSkill_2, true, ref currentSkillLevel))
            {
                return true;
            }
            if (DistanceDetection(detectionTrans, SlotSkill_3, true, ref currentSkillLevel))
            {
                return true;
            }
            if (DistanceDetection(detectionTrans, SlotSkill_4, true, ref currentSkillLevel))
            {
                return true;
            }
        }
        else if (isLabelSkill)
        {
            ///第一次的道具碰撞
            if (DistanceDetection(detectionTrans, LabelSkill_1))
            {
                return true;
            }
            if (DistanceDetection(detectionTrans, LabelSkill_2))
            {
                return true;
            }
            if (DistanceDetection(detectionTrans, LabelSkill_3))
            {
                return true;
            }
            if (DistanceDetection(detectionTrans, LabelSkill_4))
            {
                return true;
            }
        }
        // Only reached when no merge happened; with both rows maxed, dropping within 50 units of
        // BottomSlotSkill_3 destroys both and shows BottomSlotSkill_4.
        if (isLabelMax && isSlotMax && BottomSlotSkill_3 != null)
        {
            UltimateDetection(detectionTrans, BottomSlotSkill_3.transform);
        }
        // The label path returns true before this copy, so after a label merge the new level is
        // read from CurrentSkillLevel, not from the ref.
        currentSkillLevel = this.currentSkillLevel;
        return false;
    }

    bool DistanceDetection(Transform detectionTrans, Transform targetTrans)
    {
        if (targetTrans == null)
        {
            return false;
        }

        // A distance of 0 rules out comparing the dragged label with itself, and the target's
        // Level7_DragUI level must equal the dragged level, so only equal labels merge.
        if (Vector3.Distance(detectionTrans.position, targetTrans.position) <= 50 && Vector3.Distance(detectionTrans.position, targetTrans.position) != 0 && currentSkillLevel == targetTrans.GetComponent<Level7_DragUI>().CurrentSkillLevel)
        {
            // The dragged label is upgraded, then snaps into the target's place as the target is
            // destroyed.
            ChangeSprite(detectionTrans.GetComponent<Image>());
            detectionTrans.position = targetTrans.position;
            Destroy(targetTrans.gameObject);
            return true;
        }
        return false;
    }

    int GetSlotSkillLevel(Transform detectionTrans)
    {
        // Keyed by the sprite name of the first child's Image; an unknown name gives -1, which no
        // merge pair accepts.
        switch (detectionTrans.GetChild(0).GetComponent<Image>().sprite.name)
        {
            case "Axe":
                return AxeLevel;
            case "Boom":
                return BoomLevel;
            case "Hand":
                return HandLevel;
            case "Gun":
                return GunLevel;
        }
        return -1;
    }

    void SetSlotSkillLevel(Transform detectionTrans, int value)
    {
        switch (detectionTrans.GetChild(0).GetComponent<Image>().sprite.name)
        {
            case "Axe":
                AxeLevel = value;
                break;
            case "Boom":
                BoomLevel = value;
                break;
            case "Hand":
                HandLevel = value;
                break;
            case "Gun":
                GunLevel = value;
                break;
        }
    }
    bool DistanceDetection(Transform detectionTrans, Transform targetTrans, bool isSlotSelectThisFunction, ref int currentSkillLevels)
    {
        // No merge onto a missing target, one without children, or the dragged item itself.
        if (targetTrans == null || targetTrans.childCount == 0 || detectionTrans == targetTrans)
        {
            return false;
        }
        if (Vector3.Distance(detectionTrans.position, targetTrans.position) <= 20 && UpdateCurrentSkillLevel(detectionTrans, targetTrans) != -1)
        {
            // Levels add together only up to 4 (1+1=2, 2+1=3, 1+3=4, 2+2=4); any other pair gives
            // -1 and is not merged.
            currentSkillLevel = UpdateCurrentSkillLevel(detectionTrans, targetTrans);
            // The first merge of an item adds the +N text under its first child; later merges
            // reuse that text.
            if (detectionTrans.GetChild(0).childCount == 0)
            {
                GameObject addAttackTextGo = Instantiate(Resources.Load("Common/Text_AddAttack"), detectionTrans.GetChild(0)) as GameObject;
                ShowAddAttack(addAttackTextGo.GetComponent<Text>());
                UpSoltLevel(detectionTrans, targetTrans, ref currentSkillLevels);
                // Unity defers Destroy to the end of the frame, so the level can still be read
                // from detectionTrans after UpSoltLevel marks it for removal at level 4.
                SetSlotSkillLevel(detectionTrans, currentSkillLevel);
            }
            else
            {
                ShowAddAttack(detectionTrans.GetChild(0).GetChild(0).GetComponent<Text>());
                UpSoltLevel(detectionTrans, targetTrans, ref currentSkillLevels);
                SetSlotSkillLevel(detectionTrans, currentSkillLevel);
            }
            return true;
        }
        return false;
    }

    int UpdateCurrentSkillLevel(Transform detectionTrans, Transform targetTrans)
    {
        // Order matters: the dragged item's level is first and the target's second, and a -1 on
        // either side yields -1.
        int detectionLevel = GetSlotSkillLevel(detectionTrans);
        int targetLevel = GetSlotSkillLevel(targetTrans);
        if (detectionLevel == 1 && targetLevel == 1)
        {
            return 2;
        }
        if (detectionLevel == 2 && targetLevel == 1)
        {
            return 3;
        }
        if (detectionLevel == 3 && targetLevel == 1)
        {
            return 4;
        }
        if (detectionLevel == 2 && targetLevel == 2)
        {
            return 4;
        }
        if (detectionLevel == 1 && targetLevel == 2)
        {
            return 3;
        }
        if (detectionLevel == 1 && targetLevel == 3)
        {
            return 4;
        }
        return -1;
    }

    void UpSoltLevel(Transform detectionTrans, Transform targetTrans, ref int currentSkillLevels)
    {
        detectionTrans.position = targetTrans.position;
        Destroy(targetTrans.gameObject);
        // At level 4 both items are removed, leaving the BottomSlotSkill_3 that ShowAddAttack
        // revealed as the next drag target.
        if (currentSkillLevel == 4)
        {
            isSlotMax = true;
            Destroy(detectionTrans.gameObject);
        }
        currentSkillLevels = currentSkillLevel;
    }

    bool UltimateDetection(Transform detectionTrans, Transform targetTrans)
    {
        if (targetTrans == null)
        {
            return false;
        }

        if (Vector3.Distance(detectionTrans.position, targetTrans.position) <= 50)
        {
            Destroy(detectionTrans.gameObject);
            Destroy(targetTrans.gameObject);
            BottomSlotSkill_4.gameObject.SetActive(true);
            return true;
        }
        return false;
    }
    void ChangeSprite(Image image)
    {
        // Level 1 becomes 2 and level 2 becomes 3; any other level leaves the label unchanged, so
        // label merges stop at 3.
        switch (currentSkillLevel)
        {
            case 1:
                image.sprite = SkillLevel_2;
                image.SetNativeSize();
                image.transform.GetChild(0).GetComponent<Text>().text = "技能二";
                currentSkillLevel = 2;
                break;
            case 2:
                image.sprite = SkillLevel_3;
                image.SetNativeSize();
                image.transform.GetChild(0).GetComponent<Text>().text = "技能三";
                currentSkillLevel = 3;
                isLabelMax = true;
                break;
        }
    }
    void ShowAddAttack(Text text)
    {
        // Level 4 shows no number; it reveals BottomSlotSkill_3 instead.
        switch (currentSkillLevel)
        {
            case 2:
                text.text = "+10";
                break;
            case 3:
                text.text = "+20";
                break;
            case 4:
                BottomSlotSkill_3.gameObject.SetActive(true);
                break;
        }
    }
    public void Skill3_Attack()
    {
        InvalidAttack("+30");
        // Each use adds 30 HP, which moves the character up a growth stage.
        AddBlood(30);
    }
    public void Skill4_Attack()
    {
        InvalidAttack("-9999");
        // HP clamps to 0, and turning on Cover starts the pass sequence in Update.
        AddBlood(-9999);
        Cover.SetActive(true);
    }
}
