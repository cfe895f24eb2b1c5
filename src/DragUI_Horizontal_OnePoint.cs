/*
 * Drags a UI object along x only, kept between its starting x and the x of targetImage. Start
 * records the starting x, and Awake hooks PointerDown and Drag through an added EventTrigger.
 * Pointer-down clears the static isDrag and stores the pointer's horizontal offset. Each drag sets
 * isDrag and clamps the new x according to moveDirection. Because isDrag is static, every instance
 * of this class shares one flag.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class DragUI_Horizontal_OnePoint : MonoBehaviour
{
    public MoveDirection moveDirection;
    public Image targetImage;
    public static  bool  isDrag=false;
    private float thisPositionX;

    void Start()
    {
        // The start x serves as one end of the clamp range, fixed when Start runs.
        thisPositionX = transform.position.x;
    }

    private RectTransform mRectTransform;

    private float beforeX;

    private void Awake()
    {
        mRectTransform = GetComponent<RectTransform>();

        EventTrigger trigger = this.gameObject.AddComponent<EventTrigger>();
        //拖动开始事件
        UnityAction<BaseEventData> dragStart = new UnityAction<BaseEventData>(OnPointerDown);
        EventTrigger.Entry entryDragStart = new EventTrigger.Entry();
        entryDragStart.eventID = EventTriggerType.PointerDown;
        entryDragStart.callback.AddListener(dragStart);
        trigger.triggers.Add(entryDragStart);
        //拖动中事件
        UnityAction<BaseEventData> dragIng = new UnityAction<BaseEventData>(OnDrag);
        EventTrigger.Entry entryDragIng = new EventTrigger.Entry();
        entryDragIng.eventID = EventTriggerType.Drag;
        entryDragIng.callback.AddListener(dragIng);
        trigger.triggers.Add(entryDragIng);
    }
    public void OnPointerDown(BaseEventData data)
    {
        isDrag = false;
        //注意gameobject的坐标与屏幕坐标的差异
        beforeX = Input.mousePosition.x - transform.position.x;
    }
    public void OnDrag(BaseEventData data)
    {
        isDrag = true;
         if (moveDirection==MoveDirection.leftToRight)
         {
             // Example: with a start x of 100 and a target at 500, a pointer position giving 600
             // is clamped to 500, and one giving 50 is clamped to 100.
             transform.position = new Vector3(Mathf.Clamp( Input.mousePosition.x - beforeX,
                 thisPositionX, targetImage.transform.position.x), transform.position.y,
                                                                         transform.position.z);
         }
         else if (moveDirection==MoveDirection.rightToLeft)
         {
             // Here the target is the lower bound and the start is the upper bound, for a target
             // left of the start.
             transform.position = new Vector3(Mathf.Clamp(Input.mousePosition.x - beforeX,
             targetImage.transform.position.x, thisPositionX), transform.position.y,
                                                                         transform.position.z);
         }
         else
         {
             // Any other direction value only logs a message, and the object does not move.
             print("拖动物体脚本物体方向输入有误！");
         }
 
       
    }
}
