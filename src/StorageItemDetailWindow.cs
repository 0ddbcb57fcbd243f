/*
 * Shows the details of one stored item in a popup and can send an unstorage request for it. OnOpen
 * passes the MPsItemInfo from its first argument to Show. Show caches the item and its config row,
 * fills the shared header (icon, quality-coloured title, sell text) and hides the weapon, armor
 * and skill sections. It then calls SetWeaponInfo, SetArmorInfo or SetSkillInfo according to the
 * configured item type, and each of these reveals only its own section. Awake loads the sign words
 * used in every attribute line and wires the buttons; the unstorage button reads the item key
 * cached by Show, so Show must have run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class StorageItemDetailWindow : UIWindowBase
{
    /// <summary>
    /// Header widgets that Show fills for every item type, before any type-specific section is
    /// chosen.
    /// </summary>
    [System.Serializable]
    public class CommonInfo
    {
        public Image iconImage;
        public Text titleText;
        public Text sellText;

        public Image upDownImage;

        public Sprite up;
        public Sprite down;
    }
    /// <summary>
    /// Widgets of the weapon section; SetWeaponInfo activates root and fills everything under it.
    /// </summary>
    [System.Serializable]
    public class WeaponInfo
    {
        public GameObject root;

        public Text jobText;
        public Text starText;
        public Text lvText;
        public WeaponMainAttributes weaponMainAttr;
        /// <summary>
        /// Initialised to seven slots, one for each optional line SetWeaponInfo can show (HP, DEF,
        /// ATK, SPD, DEX, VIT, CRI). Lines are packed from index 0, so skipped attributes leave no
        /// gaps.
        /// </summary>
        public Text[] subAttrs = new Text[7];
        public Text effectText;
        public Text energyText;
    }
    /// <summary>
    /// Widgets of the armor section, used for every cloth, hat, ring and mantle type.
    /// </summary>
    [System.Serializable]
    public class ArmorInfo
    {
        public GameObject root;

        public Text typeText;
        public Text lvText;
        public ArmorMainAttributes armorMainAttr;
        /// <summary>
        /// SetArmorInfo fills at most five of these slots (ATK, SPD, DEX, VIT, CRI), packed from
        /// index 0.
        /// </summary>
        public Text[] subAttrs = new Text[7];
        public Text effectText;
    }
    /// <summary>
    /// Widgets of the skill section, shown for ITEM_TYPE_EXCLUSIVE items.
    /// </summary>
    [System.Serializable]
    public class SkillInfo
    {
        public GameObject root;

        public Text jobText;
        public Text starText;
        public Text cdText;
        public Text descriptionText;
        public Text skillTimesText;
    }

    [System.Serializable]
    public class ArmorMainAttributes
    {
        public Text hpText;
        public Text defText;
    }
    [System.Serializable]
    public class WeaponMainAttributes
    {
        public Text damageText;
        public Text attackSpeedText;
    }

    public RectTransform InfoPanelRoot;


    /// <summary>
    /// Indexed directly by the quality that ItemHelper.GetQuality returns, so it needs an entry for
    /// every quality value; an index past the end throws IndexOutOfRangeException.
    /// </summary>
    public Color[] qualityColors;

    public CommonInfo commonInfo;
    public WeaponInfo weaponInfo;
    public ArmorInfo armorInfo;
    public SkillInfo skillInfo;

    /// <summary>
    /// Both are overwritten in Awake with language texts 1024 and 1025, then passed as the sign
    /// argument of each attribute line.
    /// </summary>
    public string strPositive;
    public string strNegative;

    public MButton btnUnstorage;
    public MButton btnClose;
    public MButton btnBg;

    /// <summary>
    /// Set by Show; OnBtnUnstorage reads itemKey from it, and itemConfig is looked up from its
    /// itemId.
    /// </summary>
    private MPsItemInfo itemInfo;
    private MConfig.conf_item itemConfig;

    private void Awake()
    {
        strPositive = Singleton<LanguageHelper>.Instance.GetText(1024);
        strNegative = Singleton<LanguageHelper>.Instance.GetText(1025);

        btnUnstorage.onClickUp += OnBtnUnstorage;
        btnClose.onClickUp += OnBtnClose;
        btnBg.onClickUp += OnBtnClose;
    }
    /// <summary>
    /// When the bag has no empty location, nothing happens: no message is sent and the window stays
    /// open. Otherwise the request goes out and the window closes straight away, without waiting
    /// for a reply.
    /// </summary>
    void OnBtnUnstorage(GameObject go)
    {
        if (DataMgr.bagData.HasEmptyLocation())
        {
            MPtItemUnstorage.Send(MProtocolManager.SendByteBuffer, itemInfo.itemKey);
            UIMixedManager.CloseUIWindow(this);
        }
    }
    /// <summary>
    /// Expects an MPsItemInfo in objs[0]. Any other object becomes null through "as", and Show then
    /// fails on itemInfo.itemId.
    /// </summary>
    public override void OnOpen(params object[] objs)
    {
        MPsItemInfo info = objs[0] as MPsItemInfo;
        Show(info);
    }

    public override void OnClose()
    {
    }
    private void Show(MPsItemInfo info)
    {
        itemInfo = info;

        itemConfig = MConfig.Config.item[itemInfo.itemId];

        var quality = ItemHelper.GetQuality(itemInfo.itemId, itemInfo.itemKey);

        // Tries the item's own icon from the "equipment" bundle first. If that returns no Sprite,
        // it falls back to a generic icon from the "icon_item" bundle.
        Sprite iconSprite = ResourceManager.LoadPngFromBundle("equipment", itemConfig.icon, null) as Sprite;
        if(iconSprite != null)
        {
            commonInfo.iconImage.sprite = iconSprite;
        }
        else
        {
            iconSprite =  ResourceManager.LoadPngFromBundle("icon_item", "ICON", 1) as Sprite;
            commonInfo.iconImage.sprite = iconSprite;
        }
        
        commonInfo.titleText.color = qualityColors[quality];

        commonInfo.titleText.text = Singleton<LanguageHelper>.Instance.GetText(itemConfig.name);

        commonInfo.sellText.text = Singleton<LanguageHelper>.Instance.GetText(1005, Singleton<LanguageHelper>.Instance.DEBUG_NULL);

        // Hiding all three sections first clears whatever a previous item left visible. An item
        // type not listed in the switch below then shows only the header.
        weaponInfo.root.SetActive(false);
        armorInfo.root.SetActive(false);
        skillInfo.root.SetActive(false);

        // Weapons, the eight cloth/hat/ring/mantle types and exclusive items each get one section;
        // any other type matches no case.
        switch((ItemType)itemConfig.type)
        {
            case ItemType.ITEM_TYPE_WEAPON:
                SetWeaponInfo(itemInfo, itemConfig);
                break;
            case ItemType.ITEM_TYPE_CLOTH_1:
            case ItemType.ITEM_TYPE_CLOTH_2:
            case ItemType.ITEM_TYPE_CLOTH_3:
            case ItemType.ITEM_TYPE_HAT_1:
            case ItemType.ITEM_TYPE_HAT_2:
            case ItemType.ITEM_TYPE_HAT_3:
            case ItemType.ITEM_TYPE_RING:
            case ItemType.ITEM_TYPE_MANTLE:
                SetArmorInfo(itemInfo, itemConfig);
                break;
            case ItemType.ITEM_TYPE_EXCLUSIVE:
                SetSkillInfo(itemInfo, itemConfig);
                break;
        }

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Reads level and star from the live item record found by itemKey, and reads attributes from
    /// ItemHelper.GetWeaponAttr. Attack speed and energy come from the item_weapon config row.
    /// </summary>
    void SetWeaponInfo(MPsItemInfo info,MConfig.conf_item item)
    {
        weaponInfo.root.SetActive(true);

        var tempInfo = DataMgr.itemData.Find(info.itemKey);

        var dic = ItemHelper.GetWeaponAttr(tempInfo);
        var weaponConfig = MConfig.Config.item_weapon[info.itemId];
        
        // Joins the localised job names with ", " and adds no separator after the last one. For
        // example, classes [A, B] give "A, B", and an empty equip_class list gives an empty
        // string.
        string dtnjob = string.Format("");
        for (int i = 0; i < item.equip_class.Count; i++)
        {
            if (i == item.equip_class.Count - 1)
            {
                dtnjob += Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[item.equip_class[i]].lang_id);
            }
            else
            {
                dtnjob += string.Format("{0}, ",
                    Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[item.equip_class[i]].lang_id));
            }
        }

        weaponInfo.jobText.text = dtnjob;

        weaponInfo.lvText.text = Singleton<LanguageHelper>.Instance.GetText(1006, tempInfo.lv);
        weaponInfo.starText.text = Singleton<LanguageHelper>.Instance.GetText(1007, tempInfo.star);

        weaponInfo.weaponMainAttr.damageText.text = Singleton<LanguageHelper>.Instance.GetText(1014, dic[HeroAttr.MIN_DMG], dic[HeroAttr.MAX_DMG]);

        // Takes the midpoint of the damage range and divides it by base_aspd, then rounds to the
        // nearest integer. For example, min 10 and max 21 give 15.5, and 15.5 / 1.2 ≈ 12.9 becomes
        // 13. The rounded value is stored back into a float.
        var avgAtk = (dic[HeroAttr.MAX_DMG] + dic[HeroAttr.MIN_DMG]) / 2f;
        var dps = avgAtk / weaponConfig.base_aspd;
        dps = Mathf.RoundToInt(dps);

        weaponInfo.weaponMainAttr.attackSpeedText.text = Singleton<LanguageHelper>.Instance.GetText(1015, weaponConfig.base_aspd, dps);

        // Hides every slot first, so lines from a previously shown item do not linger.
        foreach(var text in weaponInfo.subAttrs)
        {
            text.gameObject.SetActive(false);
        }
        //减防、加防...
        int subAttrsIndex = 0;
        string positive;
        // A zero value skips the line entirely. A positive value is coloured green and uses
        // strPositive; a negative value is coloured red and uses strNegative. The same pattern
        // repeats for each attribute below, each with its own text id.
        if(dic[HeroAttr.ATTR_HP] != 0)
        {
            weaponInfo.subAttrs[subAttrsIndex].gameObject.SetActive(true);
            if(dic[HeroAttr.ATTR_HP] > 0)
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.green;
                positive = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.red;
                positive = strNegative;
            }
            weaponInfo.subAttrs[subAttrsIndex].text = Singleton<LanguageHelper>.Instance.GetText(1016, positive, dic[HeroAttr.ATTR_HP]);
            subAttrsIndex++;
        }
        if (dic[HeroAttr.ATTR_DEF] != 0)
        {
            weaponInfo.subAttrs[subAttrsIndex].gameObject.SetActive(true);
            if (dic[HeroAttr.ATTR_DEF] > 0)
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.green;
                positive = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.red;
                positive = strNegative;
            }
            weaponInfo.subAttrs[subAttrsIndex].text = Singleton<LanguageHelper>.Instance.GetText(1017, positive, dic[HeroAttr.ATTR_DEF]);
            subAttrsIndex++;
        }
        if (dic[HeroAttr.ATTR_ATK] != 0)
        {
            weaponInfo.subAttrs[subAttrsIndex].gameObject.SetActive(true);
            if (dic[HeroAttr.ATTR_ATK] > 0)
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.green;
                positive = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.red;
                positive = strNegative;
            }
            weaponInfo.subAttrs[subAttrsIndex].text = Singleton<LanguageHelper>.Instance.GetText(1018, positive, dic[HeroAttr.ATTR_ATK]);
            subAttrsIndex++;
        }
        if (dic[HeroAttr.ATTR_SPD] != 0)
        {
            weaponInfo.subAttrs[subAttrsIndex].gameObject.SetActive(true);
            if (dic[HeroAttr.ATTR_SPD] > 0)
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.green;
                positive = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.red;
                positive = strNegative;
            }
            weaponInfo.subAttrs[subAttrsIndex].text = Singleton<LanguageHelper>.Instance.GetText(1019, positive, dic[HeroAttr.ATTR_SPD]);
            subAttrsIndex++;
        }
        if (dic[HeroAttr.ATTR_DEX] != 0)
        {
            weaponInfo.subAttrs[subAttrsIndex].gameObject.SetActive(true);
            if (dic[HeroAttr.ATTR_DEX] > 0)
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.green;
                positive = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.red;
                positive = strNegative;
            }
            weaponInfo.subAttrs[subAttrsIndex].text = Singleton<LanguageHelper>.Instance.GetText(1020, positive, dic[HeroAttr.ATTR_DEX]);
            subAttrsIndex++;
        }
        if (dic[HeroAttr.ATTR_VIT] != 0)
        {
            weaponInfo.subAttrs[subAttrsIndex].gameObject.SetActive(true);
            if (dic[HeroAttr.ATTR_VIT] > 0)
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.green;
                positive = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.red;
                positive = strNegative;
            }
            weaponInfo.subAttrs[subAttrsIndex].text = Singleton<LanguageHelper>.Instance.GetText(1021, positive, dic[HeroAttr.ATTR_VIT]);
            subAttrsIndex++;
        }
        if (dic[HeroAttr.ATTR_CRI] != 0)
        {
            weaponInfo.subAttrs[subAttrsIndex].gameObject.SetActive(true);
            if (dic[HeroAttr.ATTR_CRI] > 0)
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.green;
                positive = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrsIndex].color = Color.red;
                positive = strNegative;
            }
            weaponInfo.subAttrs[subAttrsIndex].text = Singleton<LanguageHelper>.Instance.GetText(1022, positive, dic[HeroAttr.ATTR_CRI]);
            subAttrsIndex++;
        }
        // Wraps the item's localised description in the effect template 1023.
        weaponInfo.effectText.text = Singleton<LanguageHelper>.Instance.GetText(1023, Singleton<LanguageHelper>.Instance.GetText(item.description));

        // Current energy comes from MainWeaponManager's per-key table when this item key is
        // present. If the key is absent, the weapon shows as full (current = max).
        var weaponMaxEnergy = MConfig.Config.item_weapon[info.itemId].energy;
        var weaponCurEnergy = weaponMaxEnergy;
        if(MainWeaponManager.instance.energyDic.ContainsKey(info.itemKey))
            weaponCurEnergy = MainWeaponManager.instance.energyDic[info.itemKey];

        weaponInfo.energyText.text = Singleton<LanguageHelper>.Instance.GetText(1012, weaponCurEnergy, weaponMaxEnergy);

    }
    /// <summary>
    /// The level here comes from the config row (item.lv), not from the live item record as in the
    /// weapon path. Attributes come from ItemHelper.GetArmorAttr using the item id and key.
    /// </summary>
    void SetArmorInfo(MPsItemInfo info, MConfig.conf_item item)
    {
        armorInfo.root.SetActive(true);

        string text = string.Empty;
        // Only the three cloth types get a type label; hats, rings and mantles leave typeText
        // empty.
        switch ((ItemType)item.type)
        {
            case ItemType.ITEM_TYPE_CLOTH_1:
                text = Singleton<LanguageHelper>.Instance.GetText(1009);
                break;
            case ItemType.ITEM_TYPE_CLOTH_2:
                text = Singleton<LanguageHelper>.Instance.GetText(1010);
                break;
            case ItemType.ITEM_TYPE_CLOTH_3:
                text = Singleton<LanguageHelper>.Instance.GetText(1011);
                break;
            default:
                break;
        }
        armorInfo.typeText.text = text;

        var attrConfig = MConfig.Config.attr[info.itemId];
        
        armorInfo.lvText.text = Singleton<LanguageHelper>.Instance.GetText(1006, item.lv);

        var dic = ItemHelper.GetArmorAttr(info.itemId, info.itemKey);

        string positive;
        //hp
        if (dic[HeroAttr.ATTR_HP] > 0)
        {
            positive = strPositive;
        }
        else
        {
            positive = strNegative;
        }
        armorInfo.armorMainAttr.hpText.text = Singleton<LanguageHelper>.Instance.GetText(1016, positive, dic[HeroAttr.ATTR_HP]);
        //def
        if (dic[HeroAttr.ATTR_DEF] > 0)
        {
            positive = strPositive;
        }
        else
        {
            positive = strNegative;
        }
        armorInfo.armorMainAttr.defText.text = Singleton<LanguageHelper>.Instance.GetText(1017, positive, dic[HeroAttr.ATTR_DEF]);

        // Hides all slots first so that the packing below starts from a clean state.
        foreach (var text1 in armorInfo.subAttrs)
        {
            text1.gameObject.SetActive(false);
        }
        int subAttrsIndex = 0;
        //atk
        if(dic.ContainsKey(HeroAttr.ATTR_ATK))
        {
            armorInfo.subAttrs[subAttrsIndex].gameObject.SetActive(true);
            if (dic[HeroAttr.ATTR_ATK] > 0)
            {
                armorInfo.subAttrs[subAttrsIndex].color = Color.green;
                positive = strPositive;
            }
            else
            {
                armorInfo.subAttrs[subAttrsIndex].color = Color.red;
                positive = strNegative;
            }
            armorInfo.subAttrs[subAttrsIndex].text = Singleton<LanguageHelper>.Instance.GetText(1018, positive, dic[HeroAttr.ATTR_ATK]);
            subAttrsIndex++;
        }
        //spd
        if (dic.ContainsKey(HeroAttr.ATTR_SPD))
        {
            armorInfo.subAttrs[subAttrsIndex].gameObject.SetActive(true);
            if (dic[HeroAttr.ATTR_SPD] > 0)
            {
                armorInfo.subAttrs[subAttrsIndex].color = Color.green;
                positive = strPositive;
            }
            else
            {
                armorInfo.subAttrs[subAttrsIndex].color = Color.red;
                positive = strNegative;
            }
            armorInfo.subAttrs[subAttrsIndex].text = Singleton<LanguageHelper>.Instance.GetText(1019, positive, dic[HeroAttr.ATTR_SPD]);
            subAttrsIndex++;
        }
        //dex
        if (dic.ContainsKey(HeroAttr.ATTR_DEX))
        {
            armorInfo.subAttrs[subAttrsIndex].gameObject.SetActive(true);
            if (dic[HeroAttr.ATTR_DEX] > 0)
            {
                armorInfo.subAttrs[subAttrsIndex].color = Color.green;
                positive = strPositive;
            }
            else
            {
                armorInfo.subAttrs[subAttrsIndex].color = Color.red;
                positive = strNegative;
            }
            armorInfo.subAttrs[subAttrsIndex].text = Singleton<LanguageHelper>.Instance.GetText(1020, positive, dic[HeroAttr.ATTR_DEX]);
            subAttrsIndex++;
        }
        //vit
        if (dic.ContainsKey(HeroAttr.ATTR_VIT))
        {
            armorInfo.subAttrs[subAttrsIndex].gameObject.SetActive(true);
            if (dic[HeroAttr.ATTR_VIT] > 0)
            {
                armorInfo.subAttrs[subAttrsIndex].color = Color.green;
                positive = strPositive;
            }
            else
            {
                armorInfo.subAttrs[subAttrsIndex].color = Color.red;
                positive = strNegative;
            }
            armorInfo.subAttrs[subAttrsIndex].text = Singleton<LanguageHelper>.Instance.GetText(1021, positive, dic[HeroAttr.ATTR_VIT]);
            subAttrsIndex++;
        }
        //cri
        if (dic.ContainsKey(HeroAttr.ATTR_CRI))
        {
            armorInfo.subAttrs[subAttrsIndex].gameObject.SetActive(true);
            if (dic[HeroAttr.ATTR_CRI] > 0)
            {
                armorInfo.subAttrs[subAttrsIndex].color = Color.green;
                positive = strPositive;
            }
            else
            {
                armorInfo.subAttrs[subAttrsIndex].color = Color.red;
                positive = strNegative;
            }
            armorInfo.subAttrs[subAttrsIndex].text = Singleton<LanguageHelper>.Instance.GetText(1022, positive, dic[HeroAttr.ATTR_CRI]);
            subAttrsIndex++;
        }
        armorInfo.effectText.text = Singleton<LanguageHelper>.Instance.GetText(1023, Singleton<LanguageHelper>.Instance.GetText(item.description));
    }
    /// <summary>
    /// Reads star from the live item record, but indexes the skill list by the star carried on
    /// info. The item_weapon row is looked up by the config id.
    /// </summary>
    void SetSkillInfo(MPsItemInfo info, MConfig.conf_item item)
    {
        skillInfo.root.SetActive(true);

        var tempInfo = DataMgr.itemData.Find(info.itemKey);

        string dtnjob = string.Format("");
        for (int i = 0; i < item.equip_class.Count; i++)
        {
            if (i == item.equip_class.Count - 1)
            {
                dtnjob += Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[item.equip_class[i]].lang_id);
            }
            else
            {
                dtnjob += string.Format("{0}, ",
                    Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[item.equip_class[i]].lang_id));
            }
        }

        skillInfo.jobText.text = dtnjob;
        
        skillInfo.starText.text = Singleton<LanguageHelper>.Instance.GetText(1007, tempInfo.star);
        var weaponConfig = MConfig.Config.item_weapon[item.id];
        // The value of info.star must be a valid index into weaponConfig.skill; otherwise the
        // lookup throws before the cooldown is shown.
        skillInfo.cdText.text =
            Singleton<LanguageHelper>.Instance.GetText(1008, MConfig.Config.player_skill[weaponConfig.skill[(int)info.star]].cd);

        //测试用
        skillInfo.skillTimesText.text = Singleton<LanguageHelper>.Instance.GetText(1013, Singleton<LanguageHelper>.Instance.DEBUG_NULL, Singleton<LanguageHelper>.Instance.DEBUG_NULL);
    }
}
