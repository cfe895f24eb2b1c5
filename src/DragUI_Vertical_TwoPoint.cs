using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// UI双点 拖动(物体来回拖动-控制UI物体的Y轴)
/// </summary>
public class DragUI_Vertical_TwoPoint : MonoBehaviour,IDragHandler {
	/// <summary>
	/// Static and set on any drag, but never cleared in this class.
	/// </summary>
	public static bool isDrag = false;

	public Transform TopTrans;

	public Transform BottomTrans;

	private float moveOffset;		//移动物体的偏移
	public float dragSpeed=60;	//拖动偏移变化的影响系数

	/// <summary>
	/// 拖动物体
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnDrag(PointerEventData eventData)
	{
		isDrag = true;

		// Scaled by frame time, so the same pointer delta moves less at higher frame rates; for
		// example a delta of 5 at 60 speed over 0.016 s moves 4.8.
		moveOffset = eventData.delta.y*dragSpeed*Time.deltaTime;	//拖动偏移量

		//到达最小值且还往下拉  
		if (transform.position.y < BottomTrans.position.y && moveOffset < 0)
		{
			//往下拉
			return;
		}
		//到达最大值且往上拉
		if (transform.position.y > TopTrans.position.y && moveOffset > 0)
		{
			//往上拉
			return;
		}

		transform.Translate(0,moveOffset,0);
	}
}
