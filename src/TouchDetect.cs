/*
 * Converts presses of mouse button 0 into world-space Input_BeginDrag, Input_OnDrag and
 * Input_EndDrag broadcasts. Only presses that start while the pointer is over this object count,
 * as reported by the EventSystem enter and exit callbacks. Deactivating the object stops Update,
 * and with it all drag broadcasts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using BRIVONOR;

public class TouchDetect : Singleton<TouchDetect>, IPointerEnterHandler, IPointerExitHandler
{
    private bool isStartDragInTouchArea = false;
    /// <summary>
    /// Starts true, so a press that comes before any enter or exit callback still counts.
    /// </summary>
    private bool isDraggingInTouchArea = true;

    public void OnPointerEnter(PointerEventData eventData)
    {
        isDraggingInTouchArea = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        isDraggingInTouchArea = false;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (isDraggingInTouchArea)
            {
                // Latched at press time, so leaving the area mid-drag still delivers move and
                // release events.
                isStartDragInTouchArea = true;
                Messenger.Broadcast(GameEvent.Input_BeginDrag, (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
            else
            {
                isStartDragInTouchArea = false;
            }
        }
        else if (Input.GetMouseButton(0))
        {
            if (isStartDragInTouchArea)
            {
                Messenger.Broadcast(GameEvent.Input_OnDrag, (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            if (isStartDragInTouchArea)
            {
                Messenger.Broadcast(GameEvent.Input_EndDrag, (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition));
            }
        }
    }

    //Hide
    public static void DeactiveTouchDetect()
    {
        instance.gameObject.SetActive(false);
    }
    //Show
    public static void ActiveTouchDetect()
    {
        instance.gameObject.SetActive(true);
    }
}
