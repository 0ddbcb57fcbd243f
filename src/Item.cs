/*
 * Shows one inventory item in a list. Refresh reads the public data field and fills the icon,
 * level text, star image and quality frame from it, so data must be assigned before each Refresh.
 * isWeapon and isSkill decide whether the level and star are shown. ShowOutline and HideOutline
 * toggle the outline image, and OnClick is overridden with an empty body.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Item : ClickItem
{
    public MPsItemInfo data;
    public int id;
    public bool isWeapon;
    public bool isSkill;
    public Text itemName;
    public Text textStar;
    public Text textLv;
    public Image icon;
    public Image imageStar;
    public Image imageQuality;
    public Image imageOutline;
    public Sprite[] stars;
    public Sprite[] qualities;

    public void Refresh()
    {
        //GetSprite
        Sprite sp = ResourceManager.LoadPngFromBundle("equipment", data.itemId) as Sprite;
        icon.sprite = sp;

        if (isWeapon)
        {
            // Weapons below 5 stars show their level, and weapons with 5 or more stars show no
            // level text.
            if (data.star < 5)
            {
                textLv.text = "Lv." + data.lv.ToString();
            }
            else
            {
                textLv.text = string.Empty;
            }
            if (null != imageStar)
            {
                imageStar.enabled = true;
                if (data.star == 0)
                {
                    imageStar.enabled = false;
                }
                else
                {
                    // Star n uses stars[n - 1], so 1 star uses stars[0]; a star of 0 hides the
                    // image instead.
                    imageStar.sprite = stars[data.star - 1];
                }
            }

        }
        else if (isSkill)
        {
            textLv.text = string.Empty;
            if (null != imageStar)
            {
                imageStar.enabled = true;
                if (data.star == 0)
                {
                    imageStar.enabled = false;
                }
                else
                {
                    imageStar.sprite = stars[data.star - 1];
                }
            }
        }
        else
        {
            textLv.text = string.Empty;
            if (null != imageStar)
            {
                imageStar.enabled = false;
            }
        }

        if (null != imageQuality)
        {
			int quality=ItemHelper.GetQuality(data.itemId,data.itemKey);
            // Quality n uses qualities[n - 1], so quality 1 uses qualities[0].
            imageQuality.sprite = qualities[quality - 1];
        }
    }

    public void ShowOutline()
    {
        imageOutline.enabled = true;
    }

    public void HideOutline()
    {
        imageOutline.enabled = false;
    }

    protected override void OnClick()
    {
    }
}
