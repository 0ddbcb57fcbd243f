/*
 * A tab that finds its Image and MButton when they are not assigned, subscribes Select to the
 * button's click, and forwards the selection to OnSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class TabBase : MonoBehaviour {
    public Image selectedImage;
    public MButton mButton;
    private bool inited;

    protected virtual void Awake() {
        // inited lets Init be called before Awake without Awake running it a second time.
        if (!inited)
        { Init(); }
    }

    public void Init() {
        if (selectedImage == null) {
            selectedImage = GetComponentInChildren<Image>();
        }
        if (mButton == null)
        {
            mButton = GetComponent<MButton>();
        }
        if (mButton == null)
        {
            mButton = GetComponentInChildren<MButton>();
        }
        mButton.onSingleClickCallback += Select;
        OnInit();
        inited = true;
    }
    public void Select(GameObject go) {
        OnSelect();
    }

    protected virtual void OnInit(){}
    protected virtual void OnSelect() {}
}
