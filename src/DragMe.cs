/*
 * Drags a copy of a UI image instead of the image itself. OnBeginDrag builds a temporary icon
 * under canv with the source sprite and hides the source. OnDrag keeps the icon under the pointer.
 * OnEndDrag destroys the icon, shows the source again and raises onDragEndCallback. draged_icon
 * and realImage carry state between these calls, so OnBeginDrag must run before the other two.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragMe : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler {
    public delegate void DragEndCallback(GameObject go, PointerEventData eventData);
    /// <summary>
    /// Raised at the end of every drag with this GameObject and the final pointer data, after the
    /// source image has been made visible again.
    /// </summary>
    public event DragEndCallback onDragEndCallback;

    public Transform canv;
    public Image img;
    Image draged_icon;//拖动的图标
    Image realImage; //拖动的时候把这个图标的原型隐藏，克隆一个进行移动

    public void Start() {
    }

    #region DragEvent
    public void OnBeginDrag(PointerEventData eventData) {
        //创建克隆图标
        GameObject icon = new GameObject("icon");
        icon.transform.SetParent(canv);
        icon.AddComponent<RectTransform>();
        draged_icon = icon.AddComponent<Image>();
        CanvasGroup iconGroup = icon.AddComponent<CanvasGroup>();
        iconGroup.blocksRaycasts = false; //避免克隆体被射线检测到
        draged_icon.gameObject.SetActive(true);
        //设置克隆图标属性
        realImage = img ?? GetComponent<Image>();
        if (realImage) {
            draged_icon.sprite = realImage.sprite;
            realImage.enabled = false;
        } else {
            draged_icon.sprite = null;
            Debug.LogError("not found dragImg");
        }
        SetDraggedPosition(eventData);
    }
    public void OnDrag(PointerEventData eventData) {
        SetDraggedPosition(eventData);
    }
    //拖动结束
    public void OnEndDrag(PointerEventData eventData) {
        //销毁不要的物体
        if (draged_icon != null) {
            Destroy(draged_icon.gameObject);
        }
        if (realImage) {
            realImage.enabled = true;
        }
       if(onDragEndCallback!=null)
            onDragEndCallback(gameObject,eventData);
        
    }
    void SetDraggedPosition(PointerEventData eventData) {
        var rectTransform = draged_icon.gameObject.GetComponent<RectTransform>();
        Vector3 globalMousePos;
        // pressEventCamera is used to map the screen point onto the icon's plane; the icon only
        // moves when that mapping succeeds.
        if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position, eventData.pressEventCamera, out globalMousePos)) {
            rectTransform.position = globalMousePos;
        }
    }
    #endregion
}
