/*
 * Lets a UI object be dragged freely with the pointer. Awake registers PointerDown and Drag
 * handlers on an added EventTrigger. Pointer-down stores the pointer's offset from the object, and
 * each drag event places the object at the pointer minus that offset.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
public class DragUI : MonoBehaviour
{
    protected RectTransform mRectTransform;
    protected bool isDrag;
    protected float beforeX;
    protected float beforeY;
    protected void Awake()
    {
        mRectTransform = GetComponent<RectTransform>();

        // A new EventTrigger is added at runtime, and each entry maps one event type to one
        // handler method below.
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
        //注意gameobject的坐标与屏幕坐标的差异
        beforeX = Input.mousePosition.x - transform.position.x;
        beforeY = Input.mousePosition.y - transform.position.y;
    }
    public void OnDrag(BaseEventData data)
    {
        isDrag = true;
        // Example: pressing at x=300 on an object at x=250 stores beforeX=50, so dragging the
        // pointer to 400 moves the object to 350, and z is kept.
        transform.position = new Vector3(Input.mousePosition.x - beforeX, Input.mousePosition.y - beforeY, transform.position.z);
    }
}
