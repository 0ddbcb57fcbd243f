/*
 * Lets a UI image be dragged. OnBeginDrag creates a temporary icon under canv with the source
 * sprite and hides the source image. OnDrag keeps the icon under the pointer, and OnEndDrag
 * destroys the icon, shows the source image again and raises onDragEndCallback. Each of the three
 * steps does nothing while canDrag is false.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class DragItem : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public delegate void DragEndCallback(GameObject go, PointerEventData eventData);
    public event DragEndCallback onDragEndCallback;
    public bool canDrag = true;
    public Transform canv;
    private Image draged_icon;
    public Image img;

    private Image realImage;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!canDrag)
            return;
        //拖拽一开始创建一个Icon，方面表示被拖拽的物体
        //并将新创建的Image ，RectTransform，CanvasGroup三个组件添加到Icon对象身上
        GameObject icon = new GameObject("icon");
        // The icon is parented to canv so that it draws on that canvas above the slots, which
        // means canv has to be set before dragging.
        icon.transform.SetParent(canv);
        icon.AddComponent<RectTransform>();
        draged_icon = icon.AddComponent<Image>();
        CanvasGroup canvasGroup = icon.AddComponent<CanvasGroup>();
        //设置canvasGroup下的blocksRaycasts为false，是为了在拖拽的时候不遮挡住后面的图片～否则会导致放置不上，而且会进入，退出状态
        canvasGroup.blocksRaycasts = false;
        draged_icon.gameObject.SetActive(true);
        //加载的icon图片名是从要拖拽Image的组件上的图片名复制给他的。
        realImage = img ?? GetComponent<Image>();
        if (realImage)
        {
            draged_icon.sprite = realImage.sprite;
            // The source image is hidden only for the duration of the drag, and OnEndDrag turns it
            // back on.
            realImage.enabled = false;
        }
        else
        {
            draged_icon.sprite = null;
            Debug.LogError("not found dragImg");
        }
        //调用设置icon的位置来控制跟随鼠标
        SetDraggedPosition(eventData);
    }

    // 拖拽过程中一直调用
    public void OnDrag(PointerEventData eventData)
    {
        if (!canDrag)
            return;
        //跟随鼠标的移动来移动构建出来的icon位置
        SetDraggedPosition(eventData);
    }

    //拖拽结束调用
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!canDrag)
            return;
        //如果icon不为空就消毁物体
        if (draged_icon != null)
            Destroy(draged_icon.gameObject);

        //原始的image还原
        if (realImage)
            realImage.enabled = true;

        // The callback receives this object and the end-of-drag event data, so a listener can
        // inspect what lies under the pointer.
        if (onDragEndCallback != null)
            onDragEndCallback(gameObject, eventData);
    }

    //设置icon的位置来控制跟随鼠标
    private void SetDraggedPosition(PointerEventData eventData)
    {
        var rt = draged_icon.gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // The screen point is projected onto the icon's own rectangle plane using the press
        // camera; if the projection fails, the icon stays where it was.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out globalMousePos))
        {
            rt.position = globalMousePos;
        }
    }
}
