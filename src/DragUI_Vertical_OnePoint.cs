/*
 * Lets a UI element be dragged only along the world Y axis, from where it starts toward the Y of
 * targetImage. Awake adds an EventTrigger with PointerDown and Drag callbacks. Pointer-down stores
 * the offset between the mouse and the object. Each drag event then places the object at mouse Y
 * minus that offset, clamped between the start Y and the target Y.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;

/// <summary>
/// UI 单点拖动  拖动物体为UI
/// </summary>
public class DragUI_Vertical_OnePoint : MonoBehaviour{
	/// <summary>
	/// Static, so all instances share one flag: any pointer-down clears it and any drag event sets
	/// it.
	/// </summary>
	public static bool isDrag = false;

	public MoveDirection moveDirection;

	public Image targetImage;

	private float thisPositionY;

	RectTransform mRectTransform;
	float beforeY;

	//记录初始位置坐标
	void Start()
	{
		thisPositionY = transform.position.y;
	}

	//初始化
	void Awake(){
		mRectTransform = GetComponent<RectTransform>();
	
		EventTrigger trigger01 = gameObject.AddComponent<EventTrigger>();

		UnityAction<BaseEventData> callback01 = new UnityAction<BaseEventData>(OnPointerDown);
		EventTrigger.Entry entry01 = new EventTrigger.Entry();
		entry01.eventID = EventTriggerType.PointerDown;
		entry01.callback.AddListener(callback01);
		trigger01.triggers.Add(entry01);

		UnityAction<BaseEventData> callback02 = new UnityAction<BaseEventData>(OnDrag);
		EventTrigger.Entry entry02 = new EventTrigger.Entry();
		entry02.eventID = EventTriggerType.Drag;
		entry02.callback.AddListener(callback02);
		trigger01.triggers.Add(entry02);
	}

	//按下时的操作
	public void OnPointerDown(BaseEventData data){
		isDrag = false;

		beforeY = Input.mousePosition.y - transform.position.y;
	}

	//拖动时的操作
	public void OnDrag(BaseEventData data){

		isDrag = true;

		// BottonToTop uses the start Y as the lower bound, so the target image must sit above it;
		// TopToBotton swaps the bounds, so the target must sit below.
		if (this.moveDirection == MoveDirection.BottonToTop) {
				this.transform.position = new Vector3 (this.transform.position.x,
					Mathf.Clamp (Input.mousePosition.y - beforeY, thisPositionY, targetImage.transform.position.y),
					this.transform.position.z);
		} 
		else if (this.moveDirection == MoveDirection.TopToBotton) {
				this.transform.position = new Vector3 (this.transform.position.x, 
					Mathf.Clamp (Input.mousePosition.y - beforeY, targetImage.transform.position.y, thisPositionY),
					this.transform.position.z);
		} 
		else{
			print("拖动物体脚本物体方向输入有误！");
		}
	}	
}
