/*
 * Lets a UI piece be dragged freely and dropped where Player_8 decides, based on its
 * Level8DragMode. Pointer-down re-finds the DragPanel-tagged object, records the mouse offset and
 * the parent, and reparents the piece onto the panel. Drag follows the mouse. Pointer-up restores
 * the parent and snaps back to the Start position if DistanceDetection rejects the drop.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// 关卡8  
/// 拖动画布层
/// 再没有玩家操控的情况下，通过拖拽移动的改变显示层优劣顺序
/// </summary>
public class Level8_DragUI : MonoBehaviour {

	public int slotNum = -1 ;	//用来刷新时清空角色位置
    public Level8DragMode level8DragMode;
    private Vector3 thisTransformPosition;
    private Image thisImage;
    private Transform thisTransParent;
    private Transform DragPanel;
    private Player_8 player;

	protected RectTransform mRectTransform;
	public bool isDrag = false;
	protected float beforeX;
	protected float beforeY;

    private Color color;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_8>();

        DragPanel = GameObject.FindGameObjectWithTag("DragPanel").GetComponent<Transform>();

        thisImage = GetComponent<Image>();

        // This is never updated after Start, so a rejected drop always returns here, even after
        // earlier drops were accepted.
        thisTransformPosition = transform.position;
    }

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

		DragPanel = GameObject.FindGameObjectWithTag("DragPanel").GetComponent<Transform>();

        beforeX = Input.mousePosition.x - transform.position.x;
		beforeY = Input.mousePosition.y - transform.position.y;

		thisTransParent = transform.parent;
		// Reparenting at press time keeps the piece under the drag panel for the whole gesture
		// until release.
		transform.SetParent(DragPanel);

        //如果是最底层的UI设置透明度变化
        if (level8DragMode == Level8DragMode.BottomFloor)
        {
            // BottomFloor pieces become fully opaque while held and drop to alpha 0.01 on release;
            // the RGB values are kept.
            color = thisImage.color;
            thisImage.color = new Color(color.r,color.g,color.b,1);
        }

        // Each press starts with isDrag false, and it becomes true once a drag event arrives, so
        // it tells a plain click from a drag.
        isDrag = false;
	}

	//拖动时的操作
	public void OnDrag(BaseEventData data){
		isDrag = true;

        transform.position = new Vector3(
            Input.mousePosition.x - beforeX,
            Input.mousePosition.y - beforeY,
            transform.position.z);
	}

	//抬起时的操作
	public void OnPointerUp(BaseEventData data){
		// The player is looked up again on every release instead of relying on the one found in
		// Start.
		player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player_8>();

		//将拖动物体设置为原来的爸爸节点
		transform.SetParent(thisTransParent);
		
		//判断距离  检测是否结束拖动
        if(!player.DistanceDetection(transform,level8DragMode))
        {
            transform.position = thisTransformPosition;
        }

        //如果是最底层的UI设置透明度变化
        if (level8DragMode == Level8DragMode.BottomFloor)
        {
            color = thisImage.color;
            thisImage.color = new Color(color.r, color.g, color.b, 0.01f);
        }
    }
}
