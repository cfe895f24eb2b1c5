/*
 * Makes a skill tile that can be clicked or dragged onto a drop zone that Player_7 checks. Awake
 * adds an EventTrigger for pointer down, up and drag. Pointer-down records the mouse offset and
 * the current parent, and drag moves the tile under the DragPanel-tagged object. Pointer-up
 * restores the parent and either accepts the drop or returns the tile to its home position.
 * SelectSkill starts a pulse animation run from Update and passes an amount based on the skill
 * level to the player's AddBlood. If the first child's sprite is named Boom, it also sets
 * Panel_Lost.description and calls player.Lost.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;


/// <summary>
/// 6关 -- 拖动技能角色 敌人掉血
/// </summary>
public class Level7_DragUI : MonoBehaviour{
    /// <summary>
    /// Home position: set in Start and replaced only when a drop is accepted.
    /// </summary>
    private Vector3 thisTransformPosition;
	private Image image;				//对象的Image组件
	private Transform thisTransParent;
	private Transform SkillDragPanel;
	private Player_7 player;

	/// <summary>
	/// Set by SelectSkill; Update keeps calling PlayScaleAnimation until that method clears this
	/// flag.
	/// </summary>
	private bool isPlayBigScale = false;

    //--------整合使它可复用-------
    public int CurrentSkillLevel
    {
        get { return currentSkillLevel; }
        set { currentSkillLevel = value; }
    }

    private int currentSkillLevel = 1;
    [HideInInspector]
    public bool isLabelSkill = true;

    protected RectTransform mRectTransform;
	protected bool isDrag = false;
	protected float beforeX;
	protected float beforeY;


	// Use this for initialization
	void Start () 
    {
		
		image = GetComponent<Image>(); 

		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_7>();
		
		SkillDragPanel = GameObject.FindGameObjectWithTag("DragPanel").GetComponent<Transform>();

        thisTransformPosition = transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		if(isPlayBigScale)
		{
			PlayScaleAnimation();
		}
	}

    /// <summary>
    /// 选择技能
    /// </summary>
	public void SelectSkill()
    {
		// A drag leaves isDrag true, so the first SelectSkill after a drag only clears the flag
		// and does nothing else.
		if(isDrag){
			isDrag = false;
			return;
		}

		isPlayBigScale = true;

		AttackPlayer();	//对玩家进行施加伤害

       
		// Starting just above 1 keeps PlayScaleAnimation from ending at once, because a Y scale of
		// 1 or less stops it.
		image.transform.localScale = new Vector3(1.01f,1.01f,1);

        //检测是否选择到了炸弹  检测ui的child是否有图片组件
        if (transform.GetChild(0).GetComponent<Image>() == null) 
        {
            return;
        }

        if (transform.GetChild(0).GetComponent<Image>().sprite.name == "Boom")	//如果是炸弹--游戏结束
        {
			Panel_Lost.description = "少年郎，你越打我我越开心";
            player.Lost();
		}
	}

    /// <summary>
    /// 播放放大动画
    /// </summary>
	void PlayScaleAnimation(){
		// Grows by 3% per frame until the Y scale reaches 1.35, then shrinks by 3% until it is 1
		// or less and stops. Starting from 1.01, it takes ten growth steps, since 1.01 × 1.03^10 ≈
		// 1.357.
		if(image.transform.localScale.y >= 1.35f)
		{
			isBigScale = false;
		}
		else if(image.transform.localScale.y <= 1f)
		{
			isBigScale = true;
			isPlayBigScale = false;
			return;
		}

		if(isBigScale){
			Vector3 scale = image.transform.localScale;
			image.transform.localScale = new Vector3(scale.x * 1.03f,scale.y * 1.03f,scale.z);
		}
		else{
			Vector3 scale = image.transform.localScale;
			image.transform.localScale = new Vector3(scale.x * 0.97f,scale.y * 0.97f,scale.z);
		}
	}
	
	private bool isBigScale = true;	//是否放大图片的开关状态标志
    
    /// <summary>
    /// 对玩家施加伤害
    /// </summary>
	private void AttackPlayer()
    {
        if(player == null)
        {
             player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_7>();
        }

        // Levels 1 to 4 pass 10 times the level to AddBlood, with a matching label; any other
        // level does nothing.
        switch (currentSkillLevel)
        {
            case (1):
                player.InvalidAttack("+10");
                player.AddBlood(10);
                break;
            case (2):
                player.InvalidAttack("+20");
                player.AddBlood(20);
                break;
            case (3):
                player.InvalidAttack("+30");
                player.AddBlood(30);
                break;
            case (4):
                player.InvalidAttack("+40");
                player.AddBlood(40);
                break;
        }
	}

//------------------------------------------------------------
//---------------拖动脚本

	//初始化
	protected void Awake(){
		mRectTransform = GetComponent<RectTransform>();

		EventTrigger trigger01 = gameObject.AddComponent<EventTrigger>();

		UnityAction<BaseEventData> callback01 = new UnityAction<BaseEventData>(OnPointerDown);
		EventTrigger.Entry entry01 = new EventTrigger.Entry();
		entry01.eventID = EventTriggerType.PointerDown;
		entry01.callback.AddListener(callback01);
		trigger01.triggers.Add(entry01);

		UnityAction<BaseEventData> callback02 = new UnityAction<BaseEventData>(OnPointerUp);
		EventTrigger.Entry entry02 = new EventTrigger.Entry();
		entry02.eventID = EventTriggerType.PointerUp;
		entry02.callback.AddListener(callback02);
		trigger01.triggers.Add(entry02);

		UnityAction<BaseEventData> callback03 = new UnityAction<BaseEventData>(OnDrag);
		EventTrigger.Entry entry03 = new EventTrigger.Entry();
		entry03.eventID = EventTriggerType.Drag;
		entry03.callback.AddListener(callback03);
		trigger01.triggers.Add(entry03);
	}

	//按下时的操作
	public void OnPointerDown(BaseEventData data){

		if(player == null)
        {
            player =  GameObject.FindGameObjectWithTag("Player").GetComponent<Player_7>();
        }

        beforeX = Input.mousePosition.x - transform.position.x;
		beforeY = Input.mousePosition.y - transform.position.y;

		thisTransParent = transform.parent;
	}

	//拖动时的操作
	public void OnDrag(BaseEventData data){
		isDrag = true;

        transform.position = new Vector3(
            Input.mousePosition.x - beforeX,
            Input.mousePosition.y - beforeY,
            transform.position.z);

		if(SkillDragPanel == null)
        {
            SkillDragPanel = GameObject.FindGameObjectWithTag("DragPanel").GetComponent<Transform>();
        }
        // Reparenting under the drag panel repeats on every drag event; OnPointerDown saved the
        // original parent so it can be restored on release.
        transform.SetParent(SkillDragPanel);
	}

	//抬起时的操作
	public void OnPointerUp(BaseEventData data){

        //将拖动物体设置为原来的爸爸节点
		transform.SetParent(thisTransParent);
		
		//判断距离  检测是否结束拖动
        if(player.DistanceDetection(transform,isLabelSkill,ref currentSkillLevel))
        {
            // On an accepted drop, where DistanceDetection returned true and may have changed
            // currentSkillLevel through ref, the new spot becomes home and the level is copied
            // from the player.
            thisTransformPosition = transform.position;

            //更改技能块类型----不变了
            currentSkillLevel = player.CurrentSkillLevel;
        }
        else{//如果没有技能块放下才归位
            // A rejected drop snaps back to the last accepted position.
            transform.position = thisTransformPosition;
        }
	}
}
