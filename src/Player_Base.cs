/*
 * Shared player component for levels. Start caches the pause sprite, the effects AudioSource, the
 * tooltip's start position and the Gold object, so subclasses overriding Start or Update must call
 * the base versions. Each InvalidAttack overload returns the floating text to its start, sets its
 * words, may play a clip, and raises invalidAttack. Update then calls TooltipAnimation every frame
 * until the text passes a fixed height. Losing, pausing and opening the store each push a panel
 * through UIManager.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 玩家通用组件
/// </summary>
public abstract class Player_Base : MonoBehaviour
{
    [HideInInspector]//不在检查面板显示
    public bool isBuyHint_1 = false;
    [HideInInspector]//不在检查面板显示
    public bool isBuyHint_2 = false;
    [HideInInspector]//不在检查面板显示
    public bool isBuyHint_3 = false;
    [HideInInspector]//不在检查面板显示
    public int isSelectHint = 0;

    public Item playerCurrentSelectItem;//当前选择的物品

    public Text Text_InvalidAttack;
    protected Vector3 textPosition;
    protected float targetPositionY;

    protected Gold gold;



    [HideInInspector]//不在检查面板显示
    public bool isBuyGun = false;
    [HideInInspector]//不在检查面板显示
    public bool isBuyAxe = false;
    [HideInInspector]//不在检查面板显示
    public bool isBuyHand = false;

    /// <summary>
    /// While true, Update moves and fades the tooltip every frame.
    /// </summary>
    protected bool invalidAttack = false;//文本动画

    public Image pauseImage;//暂停界面中的暂停图片 用于与游戏暂停时改变当前图片
    /// <summary>
    /// Default pause sprite loaded in Start; RestorePause puts it back after Pause swaps the image.
    /// </summary>
    private Sprite sprite;


    public AudioSource audioSource;//发出音频的对象

    /// <summary>
    /// 初始化提示
    /// </summary>
    public abstract void Hint();

    protected virtual void Start () {
        //初始化暂停界面对象
        sprite = Resources.Load<Sprite>("Common/Pause");

        //音效发声
        audioSource = GameObject.FindGameObjectWithTag("AudioSourceEffects").GetComponent<AudioSource>();

        //不攻击提示文本
        textPosition = Text_InvalidAttack.transform.position;
        targetPositionY = Text_InvalidAttack.transform.position.y + 50;

        //金币信息
        gold = FindObjectOfType<Gold>();
    }

    /// <summary>
    /// 被判断失败
    /// </summary>
    public void Lost()
    {
        UIManager.Instance.PushPanel(UIPanelType.Panel_Lost);
    }


    /// <summary>
    /// 恢复暂停按钮
    /// </summary>
    public void RestorePause()
    {
        pauseImage.sprite = sprite;
    }

    //打开暂停菜单
    public virtual void Pause()
    {
        // The pause button shows this sprite while the pause panel is open, until RestorePause is
        // called.
        pauseImage.sprite = Resources.Load<Sprite>("Level_1/Pause");//初始化暂停图片
        UIManager.Instance.PushPanel(UIPanelType.Panel_Pause);
    }

    public void Store()
    {
        UIManager.Instance.PushPanel(UIPanelType.Panel_Store);
    }


    /// <summary>
    /// 不退出的提示
    /// </summary>
    /// <param name="description"></param>
    public void InvalidAttack(string description)
    {
        invalidAttack = false;

        // A zero-length fade restores full opacity at once, so each call restarts the rise from
        // the start position.
        Text_InvalidAttack.CrossFadeAlpha(1, 0, true);
        Text_InvalidAttack.transform.position = textPosition;
        Text_InvalidAttack.text = description;

        invalidAttack = true;
    }

    /// <summary>
    /// 不退出的提示
    /// </summary>
    /// <param name="description"></param>
    public void InvalidAttack(string description , AudioClip audioClip)
    {
        invalidAttack = false;

        Text_InvalidAttack.CrossFadeAlpha(1, 0, true);
        Text_InvalidAttack.transform.position = textPosition;
        Text_InvalidAttack.text = description;

        // Looks up the effects source again if Start has not run yet or the reference is missing.
        if(audioSource == null)
        {
            audioSource = GameObject.FindGameObjectWithTag("AudioSourceEffects").GetComponent<AudioSource>();
        }
        audioSource.clip = audioClip;
        audioSource.Play();

        invalidAttack = true;
    }

    /// <summary>
    /// 不退出的提示
    /// </summary>
    public void InvalidAttack()
    {
        invalidAttack = false;

        Text_InvalidAttack.CrossFadeAlpha(1, 0, true);
        Text_InvalidAttack.transform.position = textPosition;
        // Needs playerCurrentSelectItem to be set, since its description and audio path supply the
        // text and clip.
        Text_InvalidAttack.text = playerCurrentSelectItem.Description;

        if (audioSource == null)
        {
            audioSource = GameObject.FindGameObjectWithTag("AudioSourceEffects").GetComponent<AudioSource>();
        }
        audioSource.clip = Resources.Load<AudioClip>(playerCurrentSelectItem.AudioClipPath);
        audioSource.Play();

        invalidAttack = true;
    }

    protected virtual void TooltipAnimation()
    {
        // Moves one unit per frame, so the rise speed depends on frame rate; the fade to zero
        // takes 0.3 seconds.
        Text_InvalidAttack.transform.Translate(0, 1, 0);
        Text_InvalidAttack.CrossFadeAlpha(0, 0.3f, true);

        // The stop height is absolute, not relative to the start; from a start y of 900 the text
        // rises for about 600 frames.
        if (Text_InvalidAttack.transform.position.y > 1500)
        {
            invalidAttack = false;
        }
    }

    protected virtual void Update()
    {
        if (invalidAttack)
        {
            TooltipAnimation();
        }
    }
}
