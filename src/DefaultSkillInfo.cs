/*
 * Shows one default skill's item icon and opens a tips window for it when clicked. SetData loads
 * the icon named in the item config and falls back to a generic item icon when that load gives
 * null. Pointer-up records the pressed element's screen position and size.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class DefaultSkillInfo : MMonoBehaviour, IPointerUpHandler
{
    public int itemID;
    public Image icon;

    private Button button;
    Vector2 pressPos;
    Vector2 sizeData;
    int jobID;
    void Start()
    {
        // RequireComponent ensures this Button exists.
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }

    public void SetData(int itemID, int jobID)
    {
        this.itemID = itemID;
        this.jobID = jobID;
        var itemData = MConfig.Config.item[itemID];
        icon.sprite = ResourceManager.LoadPngFromBundle("equipment", itemData.icon) as Sprite;
        // If the equipment bundle gives no sprite for the configured icon, a generic item icon is
        // loaded instead.
        if(icon.sprite == null)
        {
            icon.sprite = ResourceManager.LoadPngFromBundle("icon_item", "ICON", 1) as Sprite;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Converts the pressed object's world position to screen space with the UI camera.
        pressPos = UIMixedManager.s_UIcamera.WorldToScreenPoint(eventData.pointerPress.transform.position);
        sizeData = eventData.pointerPress.GetComponent<RectTransform>().sizeDelta;
    }
    private void OnClick()
    {
        // Passes the item and job ids stored by SetData, so SetData must run before a click.
        UIMixedManager.OpenUIWindow<TipsWindow>(null, TIPS_TYPE.DEFAULE_SKILL, itemID, jobID);
    }
}
