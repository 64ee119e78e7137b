/*
 * Turns a drag on a UI element into rotation requests for the player's car. OnBeginDrag records
 * the start point in world space, and each OnDrag sends the offset from that point to
 * GameManager.RotatePlayerCar. OnEndDrag sends GameManager.RotateEndPlayerCar so the lobby spin
 * can resume. Every point is taken on the plane of the RectTransform under the pointer, or on this
 * element's own plane.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PlayerEvent : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    Vector3 startPoint;
    public void OnPointerDown(PointerEventData eventData)
    {
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        startPoint = PositionWithEventData(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The offset is measured from the drag's start, not from the last frame, so the car's
        // heading follows the whole drag direction.
        Vector3 dragOffset = PositionWithEventData(eventData) - startPoint;
        GameManager.Instance.RotatePlayerCar(dragOffset);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        GameManager.Instance.RotateEndPlayerCar();
    }

    public Vector3 PositionWithEventData(PointerEventData eventData)
    {
        RectTransform rect = null;
        if (eventData.pointerEnter != null && eventData.pointerEnter.transform as RectTransform != null)
        {
            rect = eventData.pointerEnter.transform as RectTransform;
        }
        else
        {
            // Nothing under the pointer: the point is taken on this element's own plane.
            rect = transform as RectTransform;
        }
        Vector3 worldPoint;
        // Uses the press event camera, so the start point and later points are projected the same
        // way.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rect, eventData.position, eventData.pressEventCamera, out worldPoint);
        return worldPoint;
    }
}
