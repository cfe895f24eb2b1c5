/*
 * Moves the object horizontally by the drag delta scaled by dragSpeed and frame time. Movement
 * toward a side stops once the object has passed LeftTrans or RightTrans.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class DragUI_Horizontal_TwoPoint : MonoBehaviour, IDragHandler
{
    public Transform LeftTrans;
    public Transform RightTrans;

    private float moveOffset;
    public float dragSpeed = 60;
    public static bool isDrag = false;
    public void OnDrag(PointerEventData eventData)
    {
        isDrag = true;
        moveOffset = eventData.delta.x * dragSpeed * Time.deltaTime;
        // The bounds are checked before moving, so one step can overshoot a bound, while movement
        // back inward is still allowed.
        if (transform.position.x< LeftTrans.position.x && moveOffset<0)
        {
            return;
        }
        if (transform.position.x > RightTrans.position.x && moveOffset >0)
        {
            return;
        }
        transform.Translate(moveOffset, 0, 0);
    }
}
