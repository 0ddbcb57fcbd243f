/*
 * Shows one item in one of two modes, upgrade or sell, chosen by the tab type that OnOpen
 * receives. In upgrade mode, ShowAttrGrowth decides which panel to show by comparing the item's
 * level with the level cap for its star tier. That panel is either level-up, with rows of current
 * and next attribute values, or star-up, with the current and next star sprites, and ShowCost
 * fills in the gold and stone price. In sell mode, Show fills a weapon, armor or skill detail
 * panel and ShowSellPrice shows the price. The buttons only send requests; the display changes
 * when an ItemRefresh event for the same item key arrives, which replaces selectedItem.data and
 * redraws growth and cost. The level cap formula (star + 2) * 5 is repeated in OnBtnLv, OnBtnStar,
 * ShowAttrGrowth and ShowCost, and these must stay in step.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//装备强化窗口
public class EquipEnhanceWindow : UIWindowBase
{
    #region SerializeField
    //装备展示userControl初始化装备信息
    public CommonItem selectedItem;
    /// <summary>
    /// Each row shows one attribute's name, current value and next-level value; ShowAttrGrowth
    /// fills them from index 0, one per nonzero weapon attribute, so there must be at least as many
    /// rows as nonzero attributes.
    /// </summary>
    public EquipEnhanceAttrItem[] attrItems;

    //升级
    public Text leftLv;
    /// <summary>
    /// Together with leftLv, shows the current level and the next level in the level-up panel.
    /// </summary>
    public Text rightLv;

    //升星
    public Text starTips;
    /// <summary>
    /// Sprite for the star tier after evolving; leftStar shows the current tier and is hidden when
    /// the star is EMPTY.
    /// </summary>
    public Image rightStar;
    public Image leftStar;

    public Image costIcon;
    /// <summary>
    /// Cost icon for weapon upgrades and for the sell price; exclusive items load their own image
    /// in ShowCost instead.
    /// </summary>
    public Sprite stoneSprite;
    /// <summary>
    /// In sell mode this holds the sale price and txtStone is set to "0"; in upgrade mode it holds
    /// the gold cost.
    /// </summary>
    public Text txtGold;
    public Text txtStone;

    public MButton btnLv;
    public MButton btnStar;
    public MButton btnSell;

    /// <summary>
    /// lvInfos and starInfos are toggled so that only one of the level-up and star-up panels is
    /// visible at a time.
    /// </summary>
    public GameObject lvInfos;
    public GameObject starInfos;
    public GameObject itemInfos;
    /// <summary>
    /// costInfo and fullLevelInfo are mutually exclusive: ShowCost shows costInfo unless the item
    /// is at STAR_MAX.
    /// </summary>
    public GameObject costInfo;
    public GameObject fullLevelInfo;

    /// <summary>
    /// Detail panels for sell mode; Show hides all three roots and then turns on the one matching
    /// the item's config type.
    /// </summary>
    public WeaponInfo weaponInfo;
    public ArmorInfo armorInfo;
    public SkillInfo skillInfo;

    [System.Serializable]
    public class WeaponInfo
    {
        public GameObject root;
        public Text jobText;
        public Text starText;
        public Text lvText;
        public WeaponMainAttributes weaponMainAttr;
        public Text effectText;
        public Text energyText;
        /// <summary>
        /// Seven slots, matching the seven sub-attribute checks in SetWeaponInfo (HP, DEF, ATK,
        /// SPD, DEX, VIT, CRI), so every nonzero attribute gets a slot.
        /// </summary>
        public Text[] subAttrs = new Text[7];
    }

    [System.Serializable]
    public class ArmorInfo
    {
        public GameObject root;
        public Text typeText;
        public Text lvText;
        public ArmorMainAttributes armorMainAttr;
        public Text effectText;
        /// <summary>
        /// SetArmorInfo fills at most five of these slots (ATK, SPD, DEX, VIT, CRI), since HP and
        /// DEF go to armorMainAttr.
        /// </summary>
        public Text[] subAttrs = new Text[7];
    }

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
    #endregion

    /// <summary>
    /// Filled by ShowCost and reset to 0 on every call; they are only written to the cost texts.
    /// </summary>
    int cost;
    int stone;
    /// <summary>
    /// Sign text passed into the localized attribute formats: strPositive when a value is above 0,
    /// otherwise strNegative.
    /// </summary>
    public string strPositive;
    public string strNegative;

    #region life cycle
    /// <summary>
    /// Button handlers are added once per component; OnOpen and OnClose do not touch them, so
    /// reopening the window does not stack handlers.
    /// </summary>
    private void Start()
    {
        btnLv.onClickUp += OnBtnLv;
        btnStar.onClickUp += OnBtnStar;
        btnSell.onClickUp += OnBtnSell;
    }

    public override void OnOpen(object[] objs)
    {
        // objs[0] must be a CommonItem and objs[1] an EquipManageTabType; a shorter array or a
        // wrong type throws here.
        EquipManageTabType tabType = (EquipManageTabType)objs[1];
        CommonItem commonItem = objs[0] as CommonItem;
        // The window then reads and updates only its own selectedItem; the caller's CommonItem is
        // not used after this.
        selectedItem.data = commonItem.data;

        // Registered on every open; OnClose removes all registrations, so each open and close pair
        // leaves no leftover handler.
        RegisterEvent(EventID.ItemRefresh, OnItemRefresh);
        switch (tabType)
        {
            // Enhance hides the detail panel; ShowAttrGrowth then chooses which buttons and panels
            // to show, and ShowCost fills the price.
            case EquipManageTabType.Enhance:
                itemInfos.gameObject.SetActive(false);
                ShowAttrGrowth();
                ShowCost();
                break;
            // Sell hides every growth row and both upgrade panels and leaves only the sell button,
            // then fills the details and the price.
            case EquipManageTabType.Sell:
                foreach (EquipEnhanceAttrItem item in attrItems)
                {
                    item.gameObject.SetActive(false);
                }
                lvInfos.gameObject.SetActive(false);
                starInfos.gameObject.SetActive(false);
                itemInfos.gameObject.SetActive(true);
                btnStar.gameObject.SetActive(false);
                btnLv.gameObject.SetActive(false);
                btnSell.gameObject.SetActive(true);
                Show(commonItem.data);
                ShowSellPrice();
                break;
            // Any other tab type leaves every panel in its prefab state.
            default:
                break;
        }
    }

    public override void OnClose()
    {
        // Drops the ItemRefresh handler added in OnOpen, so closed windows no longer redraw.
        RemoveAllEventAndMsg();
    }

    /// <summary>
    /// Asks the server to level up the selected weapon; nothing changes locally until OnItemRefresh
    /// arrives.
    /// </summary>
    void OnBtnLv(GameObject o)
    {
        // An itemKey of 0 marks an empty slot, so no request is sent; only weapons can be
        // levelled.
        if (selectedItem != null && selectedItem.data.itemKey != 0 && ItemHelper.IsWeapon(selectedItem.data.itemId))
        {
            // Level cap for the current star tier: star 0 gives 10, star 1 gives 15 and star 3
            // gives 25. A weapon at the cap must evolve first.
            int limit = (selectedItem.data.star + 2) * 5;
            if (selectedItem.data.lv < limit)
            {
                MPtItemEnhance.Send(selectedItem.data.itemKey);
            }
        }
    }

    /// <summary>
    /// Sends an evolve request, with different rules for weapons and for skill items.
    /// </summary>
    void OnBtnStar(GameObject o)
    {
        if (selectedItem != null && selectedItem.data.itemKey != 0)
        {
            if (ItemHelper.IsWeapon(selectedItem.data.itemId))
            {
                int limit = (selectedItem.data.star + 2) * 5;
                // A weapon can evolve only once its level has reached the cap and its star is not
                // STAR_MAX; for example, at star 1 it needs lv >= 15.
                if (selectedItem.data.lv >= limit && selectedItem.data.star != (int)Star.STAR_MAX)
                {
                    MPtItemEvolve.Send(selectedItem.data.itemKey);
                }
            }
            else if (ItemHelper.IsSkill(selectedItem.data.itemId))
            {
                // Skill items have no level requirement; only the STAR_MAX limit applies.
                if (selectedItem.data.star != (int)Star.STAR_MAX)
                {
                    MPtItemEvolve.Send(selectedItem.data.itemKey);
                }
            }
        }
    }

    /// <summary>
    /// Sends a sell request and usually closes the window. An item that is not in the bag returns
    /// without closing, and for types above ITEM_TYPE_EXCLUSIVE the window stays open.
    /// </summary>
    void OnBtnSell(GameObject go)
    {
        //如果装备已装备，不可销售
        if (selectedItem != null && selectedItem.data.itemKey != 0 && !DataMgr.bagData.IsEquipped(selectedItem.data.itemKey))
        {
            // The bag location is sent with the sell request, so it is looked up before sending.
            int itemLoc = DataMgr.bagData.GetItemLocation(selectedItem.data.itemKey);
            //如果装备不在背包里，不可销售
            if (itemLoc == BagHelper.BAG_LOCATION_NONE)
            {
                return;
            }

            MPtItemBagSell.Send(MProtocolManager.SendByteBuffer, selectedItem.data.itemKey, itemLoc);

            // ItemType values are compared numerically here: types above ITEM_TYPE_EXCLUSIVE
            // return and keep the window open, while the others fall through to close it.
            if (selectedItem.data.type > (int)ItemType.ITEM_TYPE_EXCLUSIVE)
            {
                return;
            }
        }
        // This is also reached when the first check fails (no item, key 0, or the item is
        // equipped), so those cases just close the window.
        UIMixedManager.CloseUIWindow(this);
    }

    /// <summary>
    /// args[0] must be an MPsItemInfo; the cast throws otherwise.
    /// </summary>
    void OnItemRefresh(params object[] args)
    {
        MPsItemInfo item = (MPsItemInfo)args[0];
        // Updates for other items are ignored; a matching key replaces the whole data record.
        if (selectedItem.data.itemKey == item.itemKey)
        {
            selectedItem.data = item;
            // An exclusive item's star affects the local player's skills, so they are reapplied
            // before the redraw.
            if (item.type == (int)ItemType.ITEM_TYPE_EXCLUSIVE)
            {
                MPlayerManager.instance.localPlayer.SetSkills();
            }
            // Redraws the same views that the Enhance tab sets up in OnOpen.
            ShowAttrGrowth();
            ShowCost();
        }
    }
    #endregion

    /// <summary>
    /// Chooses between the level-up and star-up layouts and fills the attribute rows for the
    /// current item type.
    /// </summary>
    void ShowAttrGrowth()
    {
        switch ((ItemType)selectedItem.data.type)
        {
            case ItemType.ITEM_TYPE_WEAPON:
                // A weapon at or above WeaponEnhanceMaxLevel, or with a star above STAR_MAX, only
                // gets its rows hidden; its buttons and panels keep their previous state.
                if (selectedItem.data.star <= (int)Star.STAR_MAX && selectedItem.data.lv < (int)WeaponEnhanceMaxLevel.LEVEL)
                {
                    // Current values and values at lv + 1; each key in attrs must also be in
                    // attrsNext, because the row loop indexes attrsNext directly.
                    Dictionary<HeroAttr, int> attrs = ItemHelper.GetWeaponAttr(selectedItem.data);
                    Dictionary<HeroAttr, int> attrsNext = ItemHelper.GetWeaponAttrAtLv(selectedItem.data, selectedItem.data.lv + 1);
                    int limit = (selectedItem.data.star + 2) * 5;

                    // At the cap the star-up layout replaces the level rows; for example, at star
                    // 2 and lv 20 (cap 20) the star button is shown.
                    if (selectedItem.data.lv >= limit)
                    {
                        foreach (EquipEnhanceAttrItem item in attrItems)
                        {
                            item.gameObject.SetActive(false);
                        }
                        btnStar.gameObject.SetActive(true);
                        btnLv.gameObject.SetActive(false);
                        btnSell.gameObject.SetActive(false);
                        starInfos.gameObject.SetActive(true);
                        lvInfos.gameObject.SetActive(false);
                        // At STAR_MAX the star-up panel stays visible but the button is hidden, so
                        // nothing can be sent.
                        if (selectedItem.data.star == (int)Star.STAR_MAX)
                        {
                            btnStar.gameObject.SetActive(false);
                        }
                        else
                        {
                            if (selectedItem.data.star == (int)Star.EMPTY)
                            {
                                leftStar.gameObject.SetActive(false);
                            }
                            else
                            {
                                leftStar.gameObject.SetActive(true);
                                // The current tier uses sprite index star - 1 and the next tier
                                // uses index star; for example, star 2 shows starSprites[1] and
                                // starSprites[2].
                                leftStar.sprite = PrefabManager.instance.starSprites[selectedItem.data.star - 1];
                            }
                            rightStar.sprite = PrefabManager.instance.starSprites[selectedItem.data.star];
                        }
                        attrsNext = ItemHelper.GetWeaponAttrAtStarAtLv(selectedItem.data, selectedItem.data.star + 1, 1);
                    }
                    else
                    {
                        starInfos.gameObject.SetActive(false);
                        lvInfos.gameObject.SetActive(true);
                        btnStar.gameObject.SetActive(false);
                        btnLv.gameObject.SetActive(true);
                        btnSell.gameObject.SetActive(false);
                        leftLv.text = string.Format("Lv.{0}", selectedItem.data.lv);
                        rightLv.text = string.Format("Lv.{0}", selectedItem.data.lv + 1);
                        // Tells the player which level unlocks the next star, for example "Lv.15"
                        // at star 1.
                        starTips.text = string.Format("下一次升星需要Lv.{0}", limit);
                        // All rows are hidden first so that rows left over from a previous item
                        // with more attributes do not stay visible.
                        foreach (EquipEnhanceAttrItem item in attrItems)
                        {
                            item.gameObject.SetActive(false);
                        }
                        int attrIndex = 0;
                        // Only nonzero attributes get a row, packed from index 0 in dictionary
                        // order; zero-valued attributes leave no gap.
                        foreach (KeyValuePair<HeroAttr, int> item in attrs)
                        {
                            if (item.Value != 0)
                            {
                                attrItems[attrIndex].textLeft.text = item.Value.ToString();
                                attrItems[attrIndex].textRight.text = attrsNext[item.Key].ToString();
                                attrItems[attrIndex].textAttr.text = GetAttrText(item.Key);
                                attrItems[attrIndex].gameObject.SetActive(true);
                                attrIndex++;
                            }
                        }
                    }
                }
                else
                {
                    foreach (EquipEnhanceAttrItem item in attrItems)
                    {
                        item.gameObject.SetActive(false);
                    }
                }
                break;
            // Exclusive items have no level-up, only star-up; the star button and panel are hidden
            // at STAR_MAX.
            case ItemType.ITEM_TYPE_EXCLUSIVE:
                if (selectedItem.data.star == (int)Star.STAR_MAX)
                {
                    btnStar.gameObject.SetActive(false);
                    starInfos.gameObject.SetActive(false);
                }
                else
                {
                    btnStar.gameObject.SetActive(true);
                    starInfos.gameObject.SetActive(true);
                    if (selectedItem.data.star == (int)Star.EMPTY)
                    {
                        leftStar.gameObject.SetActive(false);
                    }
                    else
                    {
                        leftStar.gameObject.SetActive(true);
                        leftStar.sprite = PrefabManager.instance.starSprites[selectedItem.data.star - 1];
                    }
                    rightStar.sprite = PrefabManager.instance.starSprites[selectedItem.data.star];
                }
                lvInfos.gameObject.SetActive(false);
                btnSell.gameObject.SetActive(false);
                btnLv.gameObject.SetActive(false);
                foreach (EquipEnhanceAttrItem item in attrItems)
                {
                    item.gameObject.SetActive(false);
                }
                break;
            // Other item types leave every panel and button as it was.
            default:
                break;
        }
    }

    /// <summary>
    /// Maps an attribute to its localized label; any attribute not listed returns an empty string.
    /// </summary>
    string GetAttrText(HeroAttr attrType)
    {
        switch (attrType)
        {
            case HeroAttr.MIN_DMG:
                return Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ENHANCE_ATTR_MIN_DMG);
            case HeroAttr.MAX_DMG:
                return Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ENHANCE_ATTR_MAX_DMG);
            case HeroAttr.ATTR_HP:
                return Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ENHANCE_ATTR_HP);
            case HeroAttr.ATTR_DEF:
                return Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ENHANCE_ATTR_DEF);
            case HeroAttr.ATTR_SPD:
                return Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ENHANCE_ATTR_SPD);
            case HeroAttr.ATTR_VIT:
                return Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ENHANCE_ATTR_VIT);
            case HeroAttr.ATTR_ATK:
                return Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ENHANCE_ATTR_ATK);
            case HeroAttr.ATTR_CRI:
                return Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ENHANCE_ATTR_CRI);
            case HeroAttr.ATTR_DEX:
                return Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ENHANCE_ATTR_DEX);
            default:
                break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Works out the gold and stone cost of the next upgrade and toggles the full-level panel.
    /// </summary>
    void ShowCost()
    {
        // Reset first so that branches that set neither value display 0.
        cost = 0;
        stone = 0;
        fullLevelInfo.gameObject.SetActive(false);
        costInfo.gameObject.SetActive(true);
        if (selectedItem.data.type == (int)ItemType.ITEM_TYPE_WEAPON)
        {
            costIcon.sprite = stoneSprite;
            // Upgrade cost rows are laid out five per quality, indexed by quality * 5 + star; for
            // example, quality 2 at star 3 reads row 13.
            var quality = MConfig.Config.item[selectedItem.data.itemId].quality;
            int limit = (selectedItem.data.star + 2) * 5;

            if (selectedItem.data.lv >= limit)
            {
                if (selectedItem.data.star != (int)Star.STAR_MAX)
                {
                    // star_cost[0] is shown as gold and star_cost[1] as stones for the evolve
                    // step.
                    cost = MConfig.Config.weapon_upgrade_cost[quality * 5 + selectedItem.data.star].star_cost[0];
                    stone = MConfig.Config.weapon_upgrade_cost[quality * 5 + selectedItem.data.star].star_cost[1];
                }
                else
                {
                    fullLevelInfo.gameObject.SetActive(true);
                    costInfo.gameObject.SetActive(false);
                }
            }
            else
            {
                // The level cost array is indexed by lv - 1, so level 1 reads cost[0]; the stone
                // count stays 0 for level-ups.
                cost = MConfig.Config.weapon_upgrade_cost[quality * 5 + selectedItem.data.star].cost[selectedItem.data.lv - 1];
            }
            txtGold.text = cost.ToString();
            txtStone.text = stone.ToString();
        }
        else if (selectedItem.data.type == (int)ItemType.ITEM_TYPE_EXCLUSIVE)
        {
            // The cost icon for exclusive items is the item's own image; `as Sprite` gives null if
            // the loaded asset is not a Sprite.
            var tempSprite = ResourceManager.LoadPngFromBundle(ResourceBundle.EQUIPMENT, selectedItem.data.itemId) as Sprite;
            costIcon.sprite = tempSprite;

            if (selectedItem.data.star != (int)Star.STAR_MAX)
            {
                // The skill cost table is indexed by the current star and gives gold and books.
                cost = MConfig.Config.skill_upgrade_cost[selectedItem.data.star].gold;
                stone = MConfig.Config.skill_upgrade_cost[selectedItem.data.star].book;
            }
            else
            {
                fullLevelInfo.gameObject.SetActive(true);
                costInfo.gameObject.SetActive(false);
            }
            txtGold.text = cost.ToString();
            txtStone.text = stone.ToString();
        }
        else
        {
            // Types that cannot be upgraded show a text label in the gold field and 0 stones.
            txtGold.text = "不可强化";
            txtStone.text = stone.ToString();
        }
    }

    /// <summary>
    /// Fills the price fields for sell mode; an empty selection (key 0) leaves them untouched.
    /// </summary>
    void ShowSellPrice()
    {
        fullLevelInfo.gameObject.SetActive(false);
        // The sell price uses the stone icon, while the price itself goes in txtGold.
        costIcon.sprite = stoneSprite;
        if (selectedItem != null && selectedItem.data.itemKey != 0)
        {
            //如果装备未装备
            if (!DataMgr.bagData.IsEquipped(selectedItem.data.itemKey))
            {
                // The price is looked up by item key, not by item id.
                int price = ItemHelper.GetPrice(selectedItem.data.itemKey);
                txtStone.text = "0";
                txtGold.text = price.ToString();
            }
            else
            {
                txtStone.text = "0";
                // Equipped items show a label instead of a price; OnBtnSell also refuses to sell
                // them.
                txtGold.text = "装备中，不可销售";
            }
        }
    }

    /// <summary>
    /// The last item shown and its config row, both set by Show.
    /// </summary>
    MPsItemInfo itemInfo;
    MConfig.conf_item itemConfig;

    void Show(MPsItemInfo info)
    {
        itemInfo = info;

        // The detail panel is chosen by the config entry's type, not by the type field in the item
        // record.
        itemConfig = MConfig.Config.item[itemInfo.itemId];

        weaponInfo.root.SetActive(false);
        armorInfo.root.SetActive(false);
        skillInfo.root.SetActive(false);
        switch ((ItemType)itemConfig.type)
        {
            case ItemType.ITEM_TYPE_WEAPON:
                SetWeaponInfo(itemInfo, itemConfig);
                break;
            // Eight cloth, hat, ring and mantle types share the armor panel; any type not listed
            // leaves all three panels hidden.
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

        // Activates the window object after the panels are filled.
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills the weapon detail panel with classes, level, tier, damage, attack speed,
    /// sub-attributes, effect and energy.
    /// </summary>
    void SetWeaponInfo(MPsItemInfo info, MConfig.conf_item item)
    {
        this.weaponInfo.root.SetActive(true);
        // Level, star and attributes come from the record found in DataMgr by key, not from the
        // passed info; if no record is found the reads below throw.
        MPsItemInfo itemInfo = DataMgr.itemData.Find(info.itemKey);
        Dictionary<HeroAttr, int> attrs = ItemHelper.GetWeaponAttr(itemInfo);
        MConfig.conf_item_weapon weapon = MConfig.Config.item_weapon[info.itemId];

        // Joins the localized class names with ", ": classes A, B and C give "A, B, C", one class
        // gives just its name, and none gives an empty string.
        string jobName = string.Format("");
        for (int i = 0; i < item.equip_class.Count; i++)
        {
            if (i == item.equip_class.Count - 1)
            {
                jobName += Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[item.equip_class[i]].lang_id);
            }
            else
            {
                jobName += string.Format("{0}, ", Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[item.equip_class[i]].lang_id));
            }
        }
        this.weaponInfo.jobText.text = jobName;
        this.weaponInfo.lvText.text = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_LV, itemInfo.lv);
        this.weaponInfo.starText.text = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_TIER, itemInfo.star);
        // The min and max damage keys are required; the dictionary indexer throws if either is
        // missing.
        weaponInfo.weaponMainAttr.damageText.text = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_MAIN_DAMAGE
            , attrs[HeroAttr.MIN_DMG]
            , attrs[HeroAttr.MAX_DMG]);
        // The mean of min and max damage; for example, 10 and 15 give 12.5.
        float dmg = (attrs[HeroAttr.MAX_DMG] + attrs[HeroAttr.MIN_DMG]) / 2.0f;

        //计算攻速
        var attackPerSec = dmg / weapon.base_aspd;   //公式：伤害/基础攻速
        // Rounded to the nearest whole number but kept as a float; for example, 12.5 / 2 = 6.25
        // becomes 6.
        attackPerSec = Mathf.RoundToInt(attackPerSec);

        weaponInfo.weaponMainAttr.attackSpeedText.text = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_MAIN_ATTACK_SPEED, weapon.base_aspd, attackPerSec);

        // All seven slots are hidden first, then refilled from index 0 for each nonzero attribute.
        foreach (Text attrText in weaponInfo.subAttrs)
        {
            attrText.gameObject.SetActive(false);
        }
        int subAttrIndex = 0;

        string tmpStr;
        // Each block shows an attribute only when it is nonzero: green with the positive sign if
        // above 0, red with the negative sign if below. The indexer requires GetWeaponAttr to
        // return every key checked here.
        if (attrs[HeroAttr.ATTR_HP] != 0)
        {
            weaponInfo.subAttrs[subAttrIndex].gameObject.SetActive(true);
            if (attrs[HeroAttr.ATTR_HP] > 0)
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.green;
                tmpStr = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.red;
                tmpStr = strNegative;
            }
            weaponInfo.subAttrs[subAttrIndex].text
                = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_HP, tmpStr
                , attrs[HeroAttr.ATTR_HP]);
            subAttrIndex++;
        }

        if (attrs[HeroAttr.ATTR_DEF] != 0)
        {
            weaponInfo.subAttrs[subAttrIndex].gameObject.SetActive(true);
            if (attrs[HeroAttr.ATTR_DEF] > 0)
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.green;
                tmpStr = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.red;
                tmpStr = strNegative;
            }
            weaponInfo.subAttrs[subAttrIndex].text
                = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_DEF, tmpStr
                , attrs[HeroAttr.ATTR_DEF]);
            subAttrIndex++;
        }

        if (attrs[HeroAttr.ATTR_ATK] != 0)
        {
            weaponInfo.subAttrs[subAttrIndex].gameObject.SetActive(true);
            if (attrs[HeroAttr.ATTR_ATK] > 0)
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.green;
                tmpStr = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.red;
                tmpStr = strNegative;
            }
            weaponInfo.subAttrs[subAttrIndex].text
                = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_ATK, tmpStr
                , attrs[HeroAttr.ATTR_ATK]);
            subAttrIndex++;
        }

        if (attrs[HeroAttr.ATTR_SPD] != 0)
        {
            weaponInfo.subAttrs[subAttrIndex].gameObject.SetActive(true);
            if (attrs[HeroAttr.ATTR_SPD] > 0)
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.green;
                tmpStr = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.red;
                tmpStr = strNegative;
            }
            weaponInfo.subAttrs[subAttrIndex].text
                = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_SPD, tmpStr
                , attrs[HeroAttr.ATTR_SPD]);
            subAttrIndex++;
        }

        if (attrs[HeroAttr.ATTR_DEX] != 0)
        {
            weaponInfo.subAttrs[subAttrIndex].gameObject.SetActive(true);
            if (attrs[HeroAttr.ATTR_DEX] > 0)
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.green;
                tmpStr = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.red;
                tmpStr = strNegative;
            }
            weaponInfo.subAttrs[subAttrIndex].text
                = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_DEX, tmpStr
                , attrs[HeroAttr.ATTR_DEX]);
            subAttrIndex++;
        }

        if (attrs[HeroAttr.ATTR_VIT] != 0)
        {
            weaponInfo.subAttrs[subAttrIndex].gameObject.SetActive(true);
            if (attrs[HeroAttr.ATTR_VIT] > 0)
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.green;
                tmpStr = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.red;
                tmpStr = strNegative;
            }
            weaponInfo.subAttrs[subAttrIndex].text
                = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_VIT, tmpStr
                , attrs[HeroAttr.ATTR_VIT]);
            subAttrIndex++;
        }

        if (attrs[HeroAttr.ATTR_CRI] != 0)
        {
            weaponInfo.subAttrs[subAttrIndex].gameObject.SetActive(true);
            if (attrs[HeroAttr.ATTR_CRI] > 0)
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.green;
                tmpStr = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[subAttrIndex].color = Color.red;
                tmpStr = strNegative;
            }
            weaponInfo.subAttrs[subAttrIndex].text
                = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_CRI, tmpStr
                , attrs[HeroAttr.ATTR_CRI]);
            subAttrIndex++;
        }

        // The effect line wraps the item's localized description in the effect format.
        weaponInfo.effectText.text
            = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_EFFECT
            , Singleton<LanguageHelper>.Instance.GetText(item.description));

        //获取武器能量值
        var weaponMaxEnergy = MConfig.Config.item_weapon[info.itemId].energy;
        // The current energy defaults to the config maximum and is replaced by MainWeaponManager's
        // tracked value when that dictionary holds this item key.
        var tempEnergy = weaponMaxEnergy;
        if (MainWeaponManager.instance.energyDic.ContainsKey(info.itemKey))
        {
            tempEnergy = MainWeaponManager.instance.energyDic[info.itemKey];
        }
        // Shown as current energy against the configured maximum.
        weaponInfo.energyText.text = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_WEAPON_ENERGY,tempEnergy,weaponMaxEnergy);
    }

    /// <summary>
    /// Fills the armor panel; HP and DEF are always shown, and other attributes are shown only when
    /// they are present in the dictionary.
    /// </summary>
    void SetArmorInfo(MPsItemInfo info, MConfig.conf_item item)
    {
        armorInfo.root.SetActive(true);
        string typeName = string.Empty;
        // Only the three CLOTH types get a type label; hats, ring and mantle leave the label
        // empty.
        switch ((ItemType)item.type)
        {
            case ItemType.ITEM_TYPE_CLOTH_1:
                typeName = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_ARMOR_TYPE_CLOTH);
                break;
            case ItemType.ITEM_TYPE_CLOTH_2:
                typeName = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_ARMOR_TYPE_MANTLE);
                break;
            case ItemType.ITEM_TYPE_CLOTH_3:
                typeName = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_ARMOR_TYPE_RING);
                break;
            default:
                break;
        }
        armorInfo.typeText.text = typeName;
        MConfig.conf_attr attr = MConfig.Config.attr[info.itemId];
        // The level shown here comes from the config entry, not from the item record.
        armorInfo.lvText.text = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_LV, item.lv);

        // Armor attributes are looked up by both item id and item key.
        Dictionary<HeroAttr, int> attrs = ItemHelper.GetArmorAttr(info.itemId, info.itemKey);
        string tmpStr;
        // HP and DEF change only the sign text, not the color, and a value of 0 takes the negative
        // sign.
        if (attrs[HeroAttr.ATTR_HP] > 0)
        {
            tmpStr = strPositive;
        }
        else
        {
            tmpStr = strNegative;
        }
        armorInfo.armorMainAttr.hpText.text
            = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_HP, tmpStr
            , attrs[HeroAttr.ATTR_HP]);
        if (attrs[HeroAttr.ATTR_DEF] > 0)
        {
            tmpStr = strPositive;
        }
        else
        {
            tmpStr = strNegative;
        }
        armorInfo.armorMainAttr.defText.text
            = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_DEF, tmpStr
            , attrs[HeroAttr.ATTR_DEF]);

        // Clears the sub-attribute slots left over from an earlier item.
        foreach (Text attrText in armorInfo.subAttrs)
        {
            attrText.gameObject.SetActive(false);
        }
        int subAttrIndex = 0;

        // Presence, not a nonzero value, decides visibility here, so a key with value 0 shows in
        // red with the negative sign.
        if (attrs.ContainsKey(HeroAttr.ATTR_ATK))
        {
            armorInfo.subAttrs[subAttrIndex].gameObject.SetActive(true);
            if (attrs[HeroAttr.ATTR_ATK] > 0)
            {
                armorInfo.subAttrs[subAttrIndex].color = Color.green;
                tmpStr = strPositive;
            }
            else
            {
                armorInfo.subAttrs[subAttrIndex].color = Color.red;
                tmpStr = strNegative;
            }
            armorInfo.subAttrs[subAttrIndex].text
                = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_ATK, tmpStr
                , attrs[HeroAttr.ATTR_ATK]);
            subAttrIndex++;
        }

        if (attrs.ContainsKey(HeroAttr.ATTR_SPD))
        {
            armorInfo.subAttrs[subAttrIndex].gameObject.SetActive(true);
            if (attrs[HeroAttr.ATTR_SPD] > 0)
            {
                armorInfo.subAttrs[subAttrIndex].color = Color.green;
                tmpStr = strPositive;
            }
            else
            {
                armorInfo.subAttrs[subAttrIndex].color = Color.red;
                tmpStr = strNegative;
            }
            armorInfo.subAttrs[subAttrIndex].text
                = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_SPD, tmpStr
                , attrs[HeroAttr.ATTR_SPD]);
            subAttrIndex++;
        }

        if (attrs.ContainsKey(HeroAttr.ATTR_DEX))
        {
            armorInfo.subAttrs[subAttrIndex].gameObject.SetActive(true);
            if (attrs[HeroAttr.ATTR_DEX] > 0)
            {
                armorInfo.subAttrs[subAttrIndex].color = Color.green;
                tmpStr = strPositive;
            }
            else
            {
                armorInfo.subAttrs[subAttrIndex].color = Color.red;
                tmpStr = strNegative;
            }
            armorInfo.subAttrs[subAttrIndex].text
                = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_DEX, tmpStr
                , attrs[HeroAttr.ATTR_DEX]);
            subAttrIndex++;
        }

        if (attrs.ContainsKey(HeroAttr.ATTR_VIT))
        {
            armorInfo.subAttrs[subAttrIndex].gameObject.SetActive(true);
            if (attrs[HeroAttr.ATTR_VIT] > 0)
            {
                armorInfo.subAttrs[subAttrIndex].color = Color.green;
                tmpStr = strPositive;
            }
            else
            {
                armorInfo.subAttrs[subAttrIndex].color = Color.red;
                tmpStr = strNegative;
            }
            armorInfo.subAttrs[subAttrIndex].text
                = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_VIT, tmpStr
                , attrs[HeroAttr.ATTR_VIT]);
            subAttrIndex++;
        }

        if (attrs.ContainsKey(HeroAttr.ATTR_CRI))
        {
            armorInfo.subAttrs[subAttrIndex].gameObject.SetActive(true);
            if (attrs[HeroAttr.ATTR_CRI] > 0)
            {
                armorInfo.subAttrs[subAttrIndex].color = Color.green;
                tmpStr = strPositive;
            }
            else
            {
                armorInfo.subAttrs[subAttrIndex].color = Color.red;
                tmpStr = strNegative;
            }
            armorInfo.subAttrs[subAttrIndex].text
                = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_CRI, tmpStr
                , attrs[HeroAttr.ATTR_CRI]);
            subAttrIndex++;
        }

        armorInfo.effectText.text
            = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_EFFECT
            , Singleton<LanguageHelper>.Instance.GetText(item.description));
    }

    /// <summary>
    /// Fills the skill panel: usable classes, tier, cooldown and the uses line.
    /// </summary>
    void SetSkillInfo(MPsItemInfo info, MConfig.conf_item item)
    {
        skillInfo.root.SetActive(true);
        // The tier text uses the star from the DataMgr record, while the cooldown below uses
        // info.star.
        MPsItemInfo itemInfo = DataMgr.itemData.Find(info.itemKey);
        string jobName = string.Format("");
        for (int i = 0; i < item.equip_class.Count; i++)
        {
            if (i == item.equip_class.Count - 1)
            {
                jobName += Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[item.equip_class[i]].lang_id);
            }
            else
            {
                jobName += string.Format("{0}, ", Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[item.equip_class[i]].lang_id));
            }
        }
        skillInfo.jobText.text = jobName;

        skillInfo.starText.text = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_TIER, itemInfo.star);
        MConfig.conf_item_weapon weapon = MConfig.Config.item_weapon[item.id];
        // The item_weapon entry lists one skill per star tier; the skill at index info.star
        // supplies the cooldown from player_skill, so the list must be longer than the highest
        // star.
        skillInfo.cdText.text = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_SKILL_CD, MConfig.Config.player_skill[weapon.skill[info.star]].cd);
        skillInfo.skillTimesText.text = Singleton<LanguageHelper>.Instance.GetText(ELang.UI_ITEM_INFO_SKILL_TIMES, Singleton<LanguageHelper>.Instance.DEBUG_NULL, Singleton<LanguageHelper>.Instance.DEBUG_NULL);
    }
}
