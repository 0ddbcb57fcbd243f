/*
 * Shows one costume entry as a clickable icon. It reads the costume config by id to set the
 * quality frame and icon sprite, and keeps the full-size player sprites and a CostumePartInfo that
 * subclasses use when the icon is clicked. Selection state is kept in the tab's selectedImage, so
 * OnInit must find the tab before SetSelect or GetSelectState are used. SetIconData(int) fills the
 * icon from config, SetIconData(Sprite, CostumePartInfo) copies another icon's sprite and info
 * into this one, and Clear hides it and resets its info.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class CostumeIconBase : ClickItem
{
    public Image image;
    public Image imageQuality;
    public Sprite[] spriteQualityArray;
    public TabBase tab;
    public CostumePartInfo info;
    public Sprite spNormalPlayerCostume;
    public Sprite spHeadSkinPlayerCostume;
    public Sprite spBodySkinPlayerCostume;
    public int cfgBodyID;

    /// <summary>
    /// Looks up a TabBase on the same GameObject only when none was assigned in the inspector.
    /// </summary>
    protected override void OnInit()
    {
        if (tab == null)
        {
            tab = GetComponent<TabBase>();
        }
    }

    public void Init(int id)
    {
        OnInit();
        tab.Init();

        // The costume id becomes the button parameter, which CostumeItemTab sends with the
        // CostumeItemSelected event.
        tab.mButton.param = id;
    }

    public void SetSelect(bool b)
    {
        tab.selectedImage.enabled = b;
    }

    public bool GetSelectState()
    {
        return tab.selectedImage.enabled;
    }

    public virtual void SetIconData(int id)
    {
        MConfig.conf_costume costumeData = MConfig.Config.costume[id];
        if (imageQuality != null)
        {
            imageQuality.enabled = true;
            // The config quality value is used directly as an index into spriteQualityArray, so it
            // must be less than that array's length.
            imageQuality.sprite = spriteQualityArray[costumeData.quality];
        }

        string ssubpath = CostumeController.partTypeMapToSubPath[(COSTUME_PART_TYPE)costumeData.part];

        switch ((COSTUME_PART_TYPE)costumeData.part)
        {
            case COSTUME_PART_TYPE.HEAD_SKIN:
                spHeadSkinPlayerCostume = ResourceManager.LoadPngFromBundle("playercostume", "c_", id, ssubpath) as Sprite;
                image.enabled = true;
                image.sprite = ResourceManager.LoadPngFromBundle("playercostumeicon", "c_", id, ssubpath) as Sprite;

                // Builds the paired body-skin id by replacing the fourth digit of the head-skin id
                // with 6. For example, 12345 becomes 12365. The id needs at least four digits, or
                // the index throws.
                char[] charArray = id.ToString().ToArray();
                charArray[3] = '6';
                string newId = new string(charArray);
                int nId = int.Parse(newId);

                ssubpath = CostumeController.partTypeMapToSubPath[COSTUME_PART_TYPE.BODY_SKIN];
                cfgBodyID = nId;
                spBodySkinPlayerCostume = ResourceManager.LoadPngFromBundle("playercostume", "c_", nId, ssubpath) as Sprite;
                info = new CostumePartInfo(costumeData);
                break;
            // Body-skin entries load nothing here and leave image and info unchanged, because
            // their sprite is loaded through the matching head skin.
            case COSTUME_PART_TYPE.BODY_SKIN:
                break;
            default:
                spNormalPlayerCostume = ResourceManager.LoadPngFromBundle("playercostume", "c_", id, ssubpath) as Sprite;
                image.enabled = true;
                image.sprite = ResourceManager.LoadPngFromBundle("playercostumeicon", "c_", id, ssubpath) as Sprite;
                info = new CostumePartInfo(costumeData);
                break;
        }
    }

    public virtual void SetIconData(Sprite sp1, CostumePartInfo info)
    {
        image.enabled = false;
        if (sp1 != null)
        {
            image.enabled = true;
            image.sprite = sp1;
        }

        MConfig.conf_costume costumeData = MConfig.Config.costume[info.cfgID];
        if(imageQuality != null)
        {
            imageQuality.enabled = true;
            imageQuality.sprite = spriteQualityArray[costumeData.quality];
        }
        // Copies into the existing info object instead of replacing it, so this.info must already
        // be set.
        this.info.SetData(info);
    }

    public virtual void Clear()
    {
        image.sprite = null;
        image.enabled = false;
        if (imageQuality != null)
        {
            imageQuality.enabled = false;
        }
        // Resets info to an empty CostumePartInfo, so a later SetIconData(Sprite, ...) call has an
        // object to copy into.
        info = new CostumePartInfo();
        gameObject.SetActive(false);
    }
}
