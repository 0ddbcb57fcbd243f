/*
 * Short-lived item drop notice. OnOpen expects the message, a ulong attribute value and an item
 * ID, in that order. It shows the text and the item icon and closes itself after one second.
 * Equippable items other than exclusive items and dungeon keys also get an up or down arrow,
 * depending on ItemHelper.GetBetter.
 */
using UnityEngine;
using UnityEngine.UI;

[XLua.LuaCallCSharp]
public class DropInfoWindow : UIWindowBase
{
    Text textMessage;
    Image imageIcon;
    public Image upDownImage;
    public Sprite up;
    public Sprite down;


    void Awake()
    {
        textMessage = GetComponentInChildren<Text>();
        // Takes the second Image among the children, so the prefab's child order decides which
        // image becomes the icon.
        imageIcon = GetComponentsInChildren<Image>()[1];
    }

    public override void OnOpen(params object[] objs)
    {
        var message = objs[0].ToString();
        var attr = (ulong)objs[1];
        var id = (int)objs[2];
        MConfig.conf_item item = MConfig.Config.item[id];
        // Hidden by default; only the equippable branch below turns it back on.
        upDownImage.gameObject.SetActive(false);
        transform.localPosition = Vector3.up * 200;

        Delay(1f,CloseMessageWindow);

        textMessage.text = message;
        // ID 100 loads the fixed icon key 100 instead of the icon from config.
        if (id == 100)
        {
            imageIcon.sprite = ResourceManager.LoadPngFromBundle("equipment", 100) as Sprite;
        }
        else
        {
            int iconId = (int)item.icon;
            imageIcon.sprite = ResourceManager.LoadPngFromBundle("equipment", iconId) as Sprite;

            ItemType type = (ItemType)item._type;

            if (BagData.CanEquip(id))
            {
                if (type != ItemType.ITEM_TYPE_EXCLUSIVE && type != ItemType.ITEM_TYPE_DUNGEON_KEY)
                {
                    bool isBetter = ItemHelper.GetBetter(attr, item);
                    if (isBetter)
                    {
                        upDownImage.gameObject.SetActive(true);
                        upDownImage.sprite = up;
                    }
                    else
                    {
                        upDownImage.gameObject.SetActive(true);
                        upDownImage.sprite = down;
                    }
                }
            }
        }
    }

    void CloseMessageWindow()
    {
        // Resets position and text so that a reused instance starts from the same state.
        transform.localPosition = Vector3.up * 200;
        textMessage.text = string.Empty;
        UIMixedManager.CloseUIWindow(this);
    }
}
