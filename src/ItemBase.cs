/*
 * Handles pointer input for a UI item. A left click raises the single-click or double-click event,
 * and pressing or releasing scales the item. Dragging moves a temporary copy of the item's icon.
 * OnBeginDrag creates that icon under canv and hides the item's own image, OnDrag moves it with
 * the pointer, and OnEndDrag destroys it, shows the image again and raises onDragEndCallback with
 * the final pointer data. canDrag, canClick and canDoubleClick gate each path, and subclasses add
 * click behaviour by overriding OnClick.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ItemBase : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    /// <summary>
    /// The drag icon is parented here, so this must sit under a Canvas for the icon to render.
    /// </summary>
    public Transform canv;
    /// <summary>
    /// Optional image to copy while dragging; when it is not set, the Image on this object is used.
    /// </summary>
    public Image img;
    public delegate void DragEndCallback(GameObject go, PointerEventData eventData);
    public delegate void SingleClick(GameObject go);
    public delegate void DoubleClick(GameObject go);
    public event ItemBase.DragEndCallback onDragEndCallback;
    public event ItemBase.SingleClick onSingleClickCallback;
    public event ItemBase.DoubleClick onDoubleClickCallback;
    Image draged_icon;
    public bool canDrag = true;
    public bool canClick = true;
    public bool canDoubleClick = true;

    Image realImage;
    public void OnPointerClick(PointerEventData eventData)
    {
        //left button
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // The event system reports the first click of a double click with a count of 1, so the
            // single-click path runs before the count-2 call.
            if (eventData.clickCount == 1)
            {
                if (canClick)
                {
                    OnClick();
                    // The single click callback is invoked only when a listener is attached.
                    onSingleClickCallback?.Invoke(this.gameObject);
                }
            }
            else if (eventData.clickCount == 2)
            {
                if (canDoubleClick)
                {
                    // The double click callback is likewise invoked only when a listener is attached.
                    onDoubleClickCallback?.Invoke(this.gameObject);
                }
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (canClick)
        {
            // Pressing grows the item to 1.2 times its size over 0.1 s, and OnPointerUp returns it
            // to normal size.
            LeanTween.scale(this.gameObject, Vector3.one * 1.2f, 0.1f).setEase(LeanTweenType.easeOutQuad);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (canClick)
        {
            LeanTween.scale(this.gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeOutQuad);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!canDrag)
        {
            return;
        }

        GameObject iconObject = new GameObject("icon");
        //icon window transform
        iconObject.transform.SetParent(canv);
        //width height 
        iconObject.AddComponent<RectTransform>();
        //图标继承Image
        draged_icon = iconObject.AddComponent<Image>();

        //maybe can't click
        CanvasGroup cg = iconObject.AddComponent<CanvasGroup>();
        // The icon does not block raycasts, so pointer hits during the drag and at the drop land
        // on whatever lies beneath it.
        cg.blocksRaycasts = false;

        draged_icon.gameObject.SetActive(true);

        //set icon img
        realImage = img ?? GetComponent<Image>();
        // realImage is kept so that OnEndDrag can show the same image again.
        if (realImage)
        {
            draged_icon.sprite = realImage.sprite;
            //hide item img
            realImage.enabled = false;
        }
        else
        {
            draged_icon.sprite = null;
            Debug.LogError("not found dragImg");
        }
        //position
        SetDraggedPosition(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!canDrag)
        {
            return;
        }
        // The icon follows the pointer on every drag event.
        SetDraggedPosition(eventData);
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!canDrag)
        {
            return;
        }
        //图标在拖动时覆盖了，之后没有删除，需要删除
        if (draged_icon != null)
        {
            // The icon is a fresh object from OnBeginDrag, so it is destroyed here to avoid
            // leaving a copy behind after each drag.
            Destroy(draged_icon.gameObject);
        }
        //拖动结束时,初始item可点击，显示item图片
        if (realImage)
        {
            realImage.enabled = true;
        }

        if (onDragEndCallback != null)
        {
            //传递的参数
            onDragEndCallback(this.gameObject, eventData);
        }
    }

    private void SetDraggedPosition(PointerEventData eventData)
    {
        //distance between icon and projection
        RectTransform icon_rect_transform = draged_icon.gameObject.GetComponent<RectTransform>();

        //用于UI的屏幕坐标转化为UI世界的坐标
        Vector3 world_position;
        // The screen point is projected with the camera from the press; if it cannot be projected,
        // the icon stays where it was.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(icon_rect_transform, eventData.position, eventData.pressEventCamera, out world_position))
        {
            icon_rect_transform.position = world_position;
        }
    }

    /// <summary>
    /// Runs before the single-click callback, and only when canClick is true.
    /// </summary>
    protected virtual void OnClick()
    {
    }

}
