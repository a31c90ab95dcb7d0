/*
 * Passes the begin-drag, drag and end-drag events of an item to the shared ScrollRect. Dragging on
 * the item then scrolls the outer list in step, instead of the item consuming the gesture.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// 此脚本用于让小Panel中的物品也可以如同滚动一样的滚动，实现滚动同步
/// </summary>
public class DragInRectCtrl : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    private ScrollRect scrollRect
    {
        get
        {
            // Read on every event, so it always targets whichever ScrollRect the factory currently
            // holds.
            return InterfaceClass.GameSceneFactory.scrollRect;
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        scrollRect.OnBeginDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        scrollRect.OnDrag(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        scrollRect.OnEndDrag(eventData);
    }
}
