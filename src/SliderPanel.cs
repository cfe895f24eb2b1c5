/*
 * Turns this object's children into horizontally swiped pages. Dragging shifts the whole panel by
 * the pointer's X delta. When a drag ends, a fast flick or a drag of at least half the screen
 * width turns one page; otherwise the current page is kept. iTween then moves the panel so the
 * chosen child lands on the parent's position. Update marks which of three indicator images
 * matches the child near CheckPoint.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 滑动界面
/// </summary>
public class SliderPanel : MonoBehaviour,IBeginDragHandler,IDragHandler,IEndDragHandler
{
	Transform[] childPanelList;			//存储子节点的数组

    public Transform CheckPoint;    //检测点

    public Image SelectOnePoint;		//是否选中第一个点
    public Image SelectTwoPoint;		//是否选中第二个点
    public Image SelectThreePoint;		//是否选中第三个点

    public Sprite isSelect;
    public Sprite noSelect;

    public float dragSpeed = 10;		//拖动速度
	public float maxSpeed = 1;			//最大速度
	public float homingTime = 1f;		//归位时间
	public iTween.EaseType homingCurve; //动画归位的曲线类型	

	int currentPageIndex ;				//记录当前下标
	
	Transform parentTF;					//记录父节点

	Vector2 startDragPos;               //起始位置

    //初始化节点数组
    void Start () 
	{
        // Children are cached once in Start, so pages added later are not included.
        childPanelList = new Transform[transform.childCount];

        for (int i = 0; i < childPanelList.Length; i++)
        {
            childPanelList[i] = transform.GetChild(i);
        }

        parentTF = transform.parent;
	}

    /// <summary>
    /// 拖动时的操作
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnDrag (PointerEventData eventData)
	{
        transform.Translate(eventData.delta.x * dragSpeed * Time.deltaTime, 0, 0);		
	}

    /// <summary>
    /// 拖动结束的操作
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnEndDrag (PointerEventData eventData)
	{
        Vector2 direction = eventData.position - startDragPos;
        // delta.x is only the last pointer movement, so maxSpeed tests the release speed;
        // direction spans the whole drag from OnBeginDrag, including Y, and Screen.width / 2 uses
        // integer division.
        if (Mathf.Abs(eventData.delta.x) > maxSpeed || direction.magnitude >= Screen.width / 2)
        {
            //向哪边移动，往哪边滑
            //eventData为鼠标移动，eventData.delta.x 为向右移动 为正---显示左边界面，减小索引
            if (direction.x < 0)
            {
                // Dragging left (negative X) moves to the next child, and the clamp below keeps
                // the index within the cached pages.
                currentPageIndex++;
            }
            else
            {
                currentPageIndex--;
            }

            //存储记录当前下标
            currentPageIndex = Mathf.Clamp(currentPageIndex, 0, childPanelList.Length - 1);
        }

        //计算位置偏移(上述条件)
        Vector3 targetPos = parentTF.position - childPanelList[currentPageIndex].position + transform.position;
        // The target keeps the page's offset from the panel: with the parent at x 0, the panel at
        // -300 and the page at 500, the panel moves to -800 so the page sits at 0.
        iTween.MoveTo(gameObject,
                        iTween.Hash("position", targetPos,
                                    "time", homingTime,
									"easetype",homingCurve
									)
			);
	}
    /// <summary>
    /// 开始拖动
    /// </summary>
    /// <param name="eventData">Event data.</param>
    public void OnBeginDrag(PointerEventData eventData)
    {
        startDragPos = eventData.position;
    }


    /// <summary>
    /// 更换选择点的图片
    /// </summary>
    void ShowSelectPoint()
    {
        //刷新显示缩放界面的选择状态
        if (Vector3.Distance(CheckPoint.position,childPanelList[0].position) <= 20)
        {
           // A page counts as shown when it is within 20 units of CheckPoint; this needs at least
           // three children, and a later match overrides an earlier one.
           SelectOnePoint.sprite = isSelect;
            SelectTwoPoint.sprite = noSelect;
            SelectThreePoint.sprite = noSelect;
        }
        if (Vector3.Distance(CheckPoint.position, childPanelList[1].position) <= 20)
        {
            SelectOnePoint.sprite = noSelect;
            SelectTwoPoint.sprite = isSelect;
            SelectThreePoint.sprite = noSelect;
        }
        if (Vector3.Distance(CheckPoint.position, childPanelList[2].position) <= 20)
        {
            SelectOnePoint.sprite = noSelect;
            SelectTwoPoint.sprite = noSelect;
            SelectThreePoint.sprite = isSelect;
        }
    }

    // Update is called once per frame
    void Update () 
	{
        ShowSelectPoint();
	}
}
