/*
 * Tints a drop target's Image grey while a dragged object hovers over it, and white again when the
 * pointer leaves or the item is dropped.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class DropMe : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IDropHandler {

    #region PointerEvent
    //鼠标滑过
    public void OnPointerEnter(PointerEventData eventData) {
        GameObject drag_go = eventData.pointerDrag;
        // Hovering without a drag in progress leaves the color unchanged.
        if (drag_go == null) {
            return;
        }
        GetComponent<Image>().color = Color.grey;
    }
    //鼠标离开
    public void OnPointerExit(PointerEventData eventData) {
        GetComponent<Image>().color = Color.white;

    }
    //鼠标释放
    public void OnDrop(PointerEventData eventData) {
        GameObject drag_go = eventData.pointerDrag;   //拖动的这个GameObject
       
        GetComponent<Image>().color = Color.white;
    }
    #endregion
}
