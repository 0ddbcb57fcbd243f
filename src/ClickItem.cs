/*
 * Clickable UI element that reports single and double left clicks through events. It scales itself
 * to 1.2 on press and back to 1 on release. It also records the pressed object's position and size
 * on every pointer up, and subclasses can hook OnInit and OnClick.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickItem : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
{
    //几个自定义的事件回调
    public delegate void SingleClick(GameObject go);
    public delegate void DoubleClick(GameObject go);
    public event SingleClick onSingleClickCallback;//单击事件
    public event DoubleClick onDoubleClickCallback;//双击事件
    public bool canClick = true;
    public bool canDoubleClick;
    public Vector2 pressPos;
    public Vector2 sizeData;

    /// <summary>
    /// Both events start with an empty handler, so raising them needs no null check.
    /// </summary>
    void Awake()
    {
        //因为是事件回调，所以需要先初始化我们的委托。
        onSingleClickCallback = (GameObject go) => { };
        onDoubleClickCallback = (GameObject go) => { };
        OnInit();
    }

    protected virtual void OnInit() { }

    public void OnPointerClick(PointerEventData eventData)
    {
        //检测到左键点击并且是可以调用的状态
        //clickCount点击次数属性是在enent trigger eventData中自带的
        if (eventData.button == PointerEventData.InputButton.Left)
        {
            // Only click counts 1 and 2 are handled. The first click of a double click still fires
            // the single-click event, and a third rapid click fires nothing.
            if (eventData.clickCount == 1)//如果点击一次
            {
                //可点击默认为true
                if (canClick)
                {
                    OnClick();
                    onSingleClickCallback(gameObject);
                }

            }
            else if (eventData.clickCount == 2)//如果点击2次算为双击
            {
                if (canDoubleClick)
                    onDoubleClickCallback(gameObject);
            }
        }
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        //对游戏体进行放大操作
        if (canClick)
        {
            // The press scale tween is reversed in OnPointerUp, and both tweens are skipped while
            // canClick is false.
            LeanTween.scale(gameObject, Vector3.one * 1.2f, 0.1f).setEase(LeanTweenType.easeOutQuad);
        }
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (canClick)
        {
            LeanTween.scale(gameObject, Vector3.one, 0.1f).setEase(LeanTweenType.easeOutQuad);
        }
        // These values are stored even when canClick is false. Unity delivers pointer up before
        // pointer click, so click handlers read the values from this release.
        pressPos = eventData.pointerPress.transform.position;
        sizeData = eventData.pointerPress.GetComponent<RectTransform>().sizeDelta;
    }

    protected virtual void OnClick() { }
}
