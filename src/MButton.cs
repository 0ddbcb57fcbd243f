/*
 * A button that raises onClickDown on press, onClickUp on release and onSingleClickCallback on
 * click. It also scales itself to 0.9 while pressed when needScaleDown is set. Enable and Disable
 * tint the Image white or grey and switch the component on or off.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using TMPro;
using UnityEngine.Profiling;

public class MButton : MMonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IBeginDragHandler, IPointerDownHandler, IPointerUpHandler {
    public delegate void OnClickDown();
    public event OnClickDown onClickDown;
    public delegate void OnClickUp(GameObject go);
    public event OnClickUp onClickUp;
    public delegate void SingleClick(GameObject go);
    public event SingleClick onSingleClickCallback;

    public Text text;
    private Image touchImage;
    public int param;
    public bool needScaleDown = true;
    void Awake() {
        touchImage = GetComponent<Image>();
    }
    public virtual void AttachAllEvents() {
    }

    //移除所有事件
    public virtual void DisattachAllEvents() {
        if (onClickDown != null) {
            foreach (OnClickDown t in onClickDown.GetInvocationList()) {
                onClickDown -= t;
            }
        }
        if (onClickUp != null) {
            foreach (OnClickUp t in onClickUp.GetInvocationList()) {
                onClickUp -= t;
            }
        }
    }

    #region PointerEHandler
    public void OnPointerClick(PointerEventData data) {
        if (onSingleClickCallback != null)
            onSingleClickCallback(gameObject);
    }
    public void OnPointerEnter(PointerEventData data) {
    }
    public void OnPointerDown(PointerEventData data) {
        if(needScaleDown) { 
            // Resetting to one first makes the pressed scale exactly 0.9 whatever the current
            // scale. Release then divides by 0.9, giving 0.9 / 0.9 = 1.
            transform.localScale = Vector3.one;
            transform.localScale *= 0.9f;
        }   
        if (onClickDown != null) {
            onClickDown();
        }
    }
    public void OnBeginDrag(PointerEventData data) {
    }

  

    //鼠标抬起
    public void OnPointerUp(PointerEventData data) {
        if (needScaleDown)
        {
            transform.localScale = transform.localScale / 0.9f;
        }
       
        if (onClickUp != null)

            onClickUp(gameObject);

    }
#endregion
    void OnEnable() {
        // Restores full size in case the button was turned off while pressed, before OnPointerUp
        // could undo the shrink.
        transform.localScale = Vector3.one;
    }
   
   
    //占用的物体变灰色和启用
    public void Enable()
    {

        touchImage = touchImage ??GetComponent<Image>();
        touchImage.color = Color.white;
        enabled = true;
    }
    public void Disable()
    {

        touchImage = touchImage ?? GetComponent<Image>();
        touchImage.color = Color.gray;
        // A disabled Behaviour gets no pointer events from the EventSystem, so the button stops
        // reacting until Enable turns it back on.
        enabled = false;
    }

    public void SetText(string word)
    {
       text.text = word;
    }
}
