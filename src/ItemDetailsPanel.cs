/*
 * Shows a details panel for one inventory item and turns the player's button presses on it into
 * server requests. Show sends the call either to ShowNormal or to ShowDefaultSkill. ShowNormal
 * fills the shared header, opens one of the weapon, armor, skill or description sections by the
 * configured item type, and then lets SetButton pick the buttons. ShowDefaultSkill fills a
 * read-only skill view and hides every button. ShowNormal stores the item, its config row and
 * bagAreaType in fields that the button handlers read later, so every handler depends on an
 * earlier ShowNormal for the same item.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System.Text;
using UnityEngine.SceneManagement;

public class ItemDetailsPanel : MonoBehaviour
{
    /// <summary>
    /// Inspector-bound header widgets used by every item type; commonItem is filled at runtime by
    /// Awake, and its cannotEquip object is read by several methods to decide red text and whether
    /// the up/down arrow is shown.
    /// </summary>
    [Serializable]
    public class CommonInfo
    {
        /// <summary>
        /// Section heading text.
        /// </summary>
        public Text windowTitleText;
        /// <summary>
        /// Item icon image.
        /// </summary>
        public Image iconImage;
        /// <summary>
        /// The CommonItem created in Awake; its cannotEquip object being active marks the item as
        /// not equippable by the player.
        /// </summary>
        public CommonItem commonItem;
        public Text nameText;
        /// <summary>
        /// Filled with the quality line built from ItemHelper.GetQualityText.
        /// </summary>
        public Text quialityText;
        /// <summary>
        /// Comma-separated list of job names taken from the item's equip_class.
        /// </summary>
        public Text jobText;
        /// <summary>
        /// Its parent object is hidden for default skills and shown for normal items.
        /// </summary>
        public Text sellText;
        /// <summary>
        /// Arrow comparing this item with the one equipped in the same slot: the up sprite means
        /// better, the down sprite means worse, and hidden means equal, the same item, or not
        /// comparable.
        /// </summary>
        public Image upDownImage;
        public Sprite up;
        public Sprite down;
    }

    /// <summary>
    /// Widgets for the armor section, filled by SetArmorInfo for cloth, hat, ring and mantle types.
    /// </summary>
    [Serializable]
    public class ArmorInfo
    {
        public GameObject root;
        public Text typeText;
        public Text lvText;
        public ArmorMainAttributes armorMainAttr;
        public Text effectText;
        /// <summary>
        /// Rows for secondary attributes, filled from index 0 upward. SetArmorInfo can fill at most
        /// five of them.
        /// </summary>
        public Text[] subAttrs = new Text[7];
    }

    [Serializable]
    public class ArmorMainAttributes
    {
        public Text hpText;
        public Text defText;
    }

    /// <summary>
    /// Widgets for the skill section, used by both SetSkillInfo and ShowDefaultSkill.
    /// </summary>
    [Serializable]
    public class SkillInfo
    {
        public GameObject root;
        public Text starText;
        public Text cdText;
        public Text descriptionText;
    }

    /// <summary>
    /// Widgets for the weapon section, filled by SetWeaponInfo.
    /// </summary>
    [Serializable]
    public class WeaponInfo
    {
        public GameObject root;
        public Text starText;
        public Text lvText;
        public WeaponMainAttributes weaponMainAttr;
        public Text effectText;
        public Text energyText;
        /// <summary>
        /// Rows for secondary attributes. SetWeaponInfo can fill at most seven of them, which
        /// matches the array size.
        /// </summary>
        public Text[] subAttrs = new Text[7];
    }

    [Serializable]
    public class WeaponMainAttributes
    {
        public Text damageText;
        public Text attackSpeedText;
    }

    /// <summary>
    /// Widgets for the plain description section, used for dungeon keys.
    /// </summary>
    [Serializable]
    public class DescriptionInfo
    {
        public GameObject root;
        public Text descriptionText;
    }

    /// <summary>
    /// Parent transform under which Awake creates the CommonItem.
    /// </summary>
    public Transform itemRoot;
    public GameObject InfoRoot;
    public CommonInfo commonInfo;
    /// <summary>
    /// Localized prefixes put before positive and negative attribute values; both are loaded in
    /// Awake.
    /// </summary>
    public string strPositive;
    public string strNegative;
    /// <summary>
    /// Not read or written by any code in this class.
    /// </summary>
    public bool isUp;

    //装备、卸载
    public Text textEquip;

    //下面几个按键
    public MButton btnEquip;
    /// <summary>
    /// Each of these buttons gets its click handler attached once in Awake; SetButton and
    /// ShowDefaultSkill only toggle whether each one is visible.
    /// </summary>
    public MButton btnStorage;
    public MButton btnDrop;
    public MButton btnSell;
    public MButton btnBag;
    public MButton btnEnterDungeon;

    //内部变量
    private MPsItemInfo itemServerInfo;
    /// <summary>
    /// Config row for the shown item, set only by ShowNormal. OnEquipUnEquipClick, SetButtonBag and
    /// EngerDungeon read it.
    /// </summary>
    private MConfig.conf_item itemCfgInfo;
    /// <summary>
    /// Where the shown item sits: EQUIP if equipped, NON_EQUIP if in the bag area, otherwise NONE.
    /// It decides which protocol message each action sends.
    /// </summary>
    private BAG_AREA_TYPE bagAreaType;

    public ArmorInfo armorInfo;
    public DescriptionInfo descriptionInfo;
    public SkillInfo skillInfo;
    /// <summary>
    /// Sub-panel opened when the player equips an exclusive item from the bag. BackToInfo and each
    /// Show hide it again.
    /// </summary>
    public EquipPanel skillPanel;
    public WeaponInfo weaponInfo;
    /// <summary>
    /// Sub-panel opened when the player equips a weapon from the bag.
    /// </summary>
    public EquipPanel weaponPanel;

    /// <summary>
    /// Runs once per component. It loads the prefixes, creates the single CommonItem reused by
    /// every later Show, and attaches the button handlers. The handlers are never removed, so these
    /// subscriptions must not be repeated elsewhere.
    /// </summary>
    private void Awake()
    {
        strPositive = Singleton<LanguageHelper>.Instance.GetText(1024);
        strNegative = Singleton<LanguageHelper>.Instance.GetText(1025);
        // PrefabManager.instance must already exist when this component wakes, or this line fails.
        GameObject itemGo = GameObject.Instantiate(PrefabManager.instance.commonItemPrefab, itemRoot);
        commonInfo.commonItem = itemGo.GetComponent<CommonItem>();

        btnEquip.onClickUp += new MButton.OnClickUp(OnEquipUnEquipClick);
        btnStorage.onClickUp += new MButton.OnClickUp(OnStorage);
        btnBag.onClickUp += new MButton.OnClickUp(OnBtnUnstorage);
        btnDrop.onClickUp += new MButton.OnClickUp(OnDropClick);
        btnSell.onClickUp += new MButton.OnClickUp(OnSellClick);
        btnEnterDungeon.onClickUp += new MButton.OnClickUp(OnEnterDungeonClick);
    }

    //回到最初的状态
    public void BackToInfo()
    {
        weaponPanel.gameObject.SetActive(false);
        skillPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Entry point. For DEFAULE_SKILL the item argument is ignored and args must hold two boxed
    /// ints, item id and then job id. Fewer args, or values of another type, make the indexing or
    /// unboxing throw. Any other tips type goes to ShowNormal.
    /// </summary>
    public void Show(MPsItemInfo itemServerInfo, TIPS_TYPE tipsType, params object[] args)
    {
        if (tipsType == TIPS_TYPE.DEFAULE_SKILL)
        {
            int itemID = (int)args[0];
            int jobID = (int)args[1];
            ShowDefaultSkill(itemID, jobID);
        }
        else
        {
            ShowNormal(itemServerInfo, tipsType);
        }
    }

    /// <summary>
    /// 普通显示道具信息
    /// </summary>
    /// <param name="itemServerInfo"></param>
    /// <param name="tipsType"></param>
    private void ShowNormal(MPsItemInfo itemServerInfo, TIPS_TYPE tipsType)
    {
        weaponPanel.gameObject.SetActive(false);
        skillPanel.gameObject.SetActive(false);

        if (itemServerInfo == null)
        {
            return;
        }

        // This toggle depends on Equals for MPsItemInfo. Clear resets the field so that the next
        // Show opens the panel instead of closing it.
        if (this.itemServerInfo != null && this.itemServerInfo.Equals(itemServerInfo))
        {
            this.itemServerInfo = null;
            gameObject.SetActive(false);
            return;
        }

        this.itemServerInfo = itemServerInfo;
        // The equipped check comes first, so an item that both checks would accept is treated as
        // EQUIP.
        if (DataMgr.bagData.IsEquipped(this.itemServerInfo.itemKey))
        {
            bagAreaType = BAG_AREA_TYPE.EQUIP;
        }
        else if (DataMgr.bagData.IsInBagArea(this.itemServerInfo.itemKey))
        {
            bagAreaType = BAG_AREA_TYPE.NON_EQUIP;
        }
        else
        {
            bagAreaType = BAG_AREA_TYPE.NONE;
        }
        // Indexing the config by itemId assumes the id exists in the item table.
        itemCfgInfo = MConfig.Config.item[this.itemServerInfo.itemId];
        commonInfo.commonItem.SetData(this.itemServerInfo);
        SetName((Quality)itemCfgInfo.quality, itemCfgInfo.name);
        // quialityText is filled through the config lookup in ItemHelper.GetQualityText.
        commonInfo.quialityText.text = Singleton<LanguageHelper>.Instance.GetText(1101, ItemHelper.GetQualityText(this.itemServerInfo.itemId, this.itemServerInfo.itemKey));
        StringBuilder sb = new StringBuilder();
        // Builds the job list. Entries equal to 0 are skipped, every entry except the last gets ",
        // " after it, and each name is wrapped in red when cannotEquip is active. For example,
        // equip_class [0, 2, 3] gives "name2, name3".
        for (int i = 0; i < itemCfgInfo.equip_class.Count; i++)
        {
            if (itemCfgInfo.equip_class[i] == 0)
            {
                continue;
            }
            string jobStr = Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[itemCfgInfo.equip_class[i]].lang_id);
            if (i == itemCfgInfo.equip_class.Count - 1)
            {
                // cannotEquip was just set by commonItem.SetData above, so the red choice reflects
                // the current item.
                if (commonInfo.commonItem.cannotEquip.activeSelf)
                {
                    sb.Append(string.Format("<color=red>{0}</color>", jobStr));
                }
                else
                {
                    sb.Append(jobStr);
                }
            }
            else
            {
                if (commonInfo.commonItem.cannotEquip.activeSelf)
                {
                    sb.Append(string.Format("<color=red>{0}</color>, ", jobStr));
                }
                else
                {
                    sb.Append(string.Format("{0}, ", jobStr)); ;
                }
            }
        }
        // When no job name was added, for example because every entry was 0, the job text is
        // disabled instead of showing an empty line.
        if (sb.Length == 0)
        {
            commonInfo.jobText.enabled = false;
        }
        else
        {
            commonInfo.jobText.enabled = true;
            commonInfo.jobText.text = sb.ToString();
        }
        commonInfo.sellText.transform.parent.gameObject.SetActive(true);
        commonInfo.sellText.text = Singleton<LanguageHelper>.Instance.GetText(1005, ItemHelper.GetPrice(this.itemServerInfo.itemKey));

        // All four sections are hidden first, and the switch below opens exactly one. Item types
        // not named in the switch show no section at all.
        weaponInfo.root.SetActive(false);
        armorInfo.root.SetActive(false);
        skillInfo.root.SetActive(false);
        descriptionInfo.root.SetActive(false);

        switch ((ItemType)itemCfgInfo.type)
        {
            case ItemType.ITEM_TYPE_WEAPON:
                // The weapon, armor, skill and key setters each take their own parameters. The
                // weapon case passes the stored field, and the others pass the argument, which at
                // this point refers to the same object.
                SetWeaponInfo(this.itemServerInfo, itemCfgInfo);
                break;
            case ItemType.ITEM_TYPE_CLOTH_1:
            case ItemType.ITEM_TYPE_CLOTH_2:
            case ItemType.ITEM_TYPE_CLOTH_3:
            case ItemType.ITEM_TYPE_HAT_1:
            case ItemType.ITEM_TYPE_HAT_2:
            case ItemType.ITEM_TYPE_HAT_3:
            case ItemType.ITEM_TYPE_RING:
            case ItemType.ITEM_TYPE_MANTLE:
                SetArmorInfo(itemServerInfo, itemCfgInfo);
                break;
            case ItemType.ITEM_TYPE_EXCLUSIVE:
                SetSkillInfo(itemServerInfo, itemCfgInfo);
                break;
            case ItemType.ITEM_TYPE_DUNGEON_KEY:
                SetDungeonKeyInfo(itemServerInfo, itemCfgInfo);
                break;
        }

        // SetButton runs after the setters because SetButtonBag reads bagAreaType and itemCfgInfo,
        // which were set above.
        gameObject.SetActive(true);
        SetButton(tipsType);
    }

    /// <summary>
    /// Wraps the localized item name in a template chosen by quality. White, blue, purple and gold
    /// each use their own template id, and any other value falls back to the white template.
    /// </summary>
    private void SetName(Quality q, int nameID)
    {
        switch (q)
        {
            case Quality.QUALITY_WHITE:
                commonInfo.nameText.text = Singleton<LanguageHelper>.Instance.GetText(1210, Singleton<LanguageHelper>.Instance.GetText(nameID));
                break;
            case Quality.QUALITY_BLUE:
                commonInfo.nameText.text = Singleton<LanguageHelper>.Instance.GetText(1211, Singleton<LanguageHelper>.Instance.GetText(nameID));
                break;
            case Quality.QUALITY_PURPLE:
                commonInfo.nameText.text = Singleton<LanguageHelper>.Instance.GetText(1212, Singleton<LanguageHelper>.Instance.GetText(nameID));
                break;
            case Quality.QUALITY_GOLD:
                commonInfo.nameText.text = Singleton<LanguageHelper>.Instance.GetText(1213, Singleton<LanguageHelper>.Instance.GetText(nameID));
                break;
            default:
                commonInfo.nameText.text = Singleton<LanguageHelper>.Instance.GetText(1210, Singleton<LanguageHelper>.Instance.GetText(nameID));
                break;
        }
    }

    /// <summary>
    /// Shows a read-only view of an item's base skill without a real inventory entry. It builds a
    /// temporary MPsItemInfo with only itemId set and passes jobID to CommonItem.SetData. It leaves
    /// the itemServerInfo, itemCfgInfo and bagAreaType fields unchanged. It hides every button, so
    /// none of the handlers that read those fields can be reached from this view.
    /// </summary>
    public void ShowDefaultSkill(int itemID, int jobID)
    {
        gameObject.SetActive(true);
        weaponPanel.gameObject.SetActive(false);
        skillPanel.gameObject.SetActive(false);

        weaponInfo.root.SetActive(false);
        armorInfo.root.SetActive(false);
        descriptionInfo.root.SetActive(false);
        skillInfo.root.SetActive(true);

        MConfig.conf_item itemCfg = MConfig.Config.item[itemID];
        MPsItemInfo itemServerInfo = new MPsItemInfo();
        itemServerInfo.itemId = itemID;
        commonInfo.commonItem.SetData(itemServerInfo, jobID);
        commonInfo.nameText.text = Singleton<LanguageHelper>.Instance.GetText(itemCfg.name);
        commonInfo.quialityText.text = Singleton<LanguageHelper>.Instance.GetText(1101, ItemHelper.GetQualityText(itemServerInfo.itemId, itemServerInfo.itemKey));
        // Hides the price row, because there is no owned item to sell.
        commonInfo.sellText.transform.parent.gameObject.SetActive(false);

        string jobStr = string.Format("");
        // Joins every equip_class entry with ", " except the last. Unlike ShowNormal it neither
        // skips zero entries nor uses red.
        for (int i = 0; i < itemCfg.equip_class.Count; i++)
        {
            if (i == itemCfg.equip_class.Count - 1)
            {
                jobStr += Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[itemCfg.equip_class[i]].lang_id);
            }
            else
            {
                jobStr += string.Format("{0}, ", Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[itemCfg.equip_class[i]].lang_id));
            }
        }
        commonInfo.jobText.text = jobStr;
        // Star count is fixed at 0, and the cooldown and skill below come from the first element
        // of the weapon config's skill list, which is the entry for star 0.
        skillInfo.starText.text = Singleton<LanguageHelper>.Instance.GetText(1007, 0);
        MConfig.conf_item_weapon itemWeaponCfg = MConfig.Config.item_weapon[itemCfg.id];
        skillInfo.cdText.text = Singleton<LanguageHelper>.Instance.GetText(1008, MConfig.Config.player_skill[itemWeaponCfg.skill[0]].cd);
        MConfig.conf_player_skill skillCfg = MConfig.Config.player_skill[itemWeaponCfg.skill[0]];
        if (skillCfg.text_param != null && skillCfg.text_param.Count > 0)
        {
            // Converts text_param to object[] so its values can fill the description's format
            // placeholders; an empty or null list uses the plain description instead.
            object[] paras = skillCfg.text_param.ConvertAll<object>(item => { return item; }).ToArray();
            skillInfo.descriptionText.text = Singleton<LanguageHelper>.Instance.GetText(itemCfg.description, paras);
        }
        else
        {
            skillInfo.descriptionText.text = Singleton<LanguageHelper>.Instance.GetText(itemCfg.description);
        }

        commonInfo.upDownImage.gameObject.SetActive(false);
        btnEquip.gameObject.SetActive(false);
        btnDrop.gameObject.SetActive(false);
        btnStorage.gameObject.SetActive(false);
        btnBag.gameObject.SetActive(false);
        btnEnterDungeon.gameObject.SetActive(false);
        btnSell.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击存入仓库
    /// </summary>
    /// <param name="go"></param>
    private void OnStorage(GameObject go)
    {
        switch (bagAreaType)
        {
            case BAG_AREA_TYPE.EQUIP:
                int loc0 = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                MPtItemStorage.Send(MProtocolManager.SendByteBuffer, loc0, false, itemServerInfo.itemKey);
                break;
            case BAG_AREA_TYPE.NON_EQUIP:
                int loc1 = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                MPtItemStorage.Send(MProtocolManager.SendByteBuffer, loc1, true, itemServerInfo.itemKey);
                break;
            default:
                break;
        }
        UIMixedManager.CloseUIWindow<TipsWindow>();
    }

    /// <summary>
    /// 点击放回背包
    /// </summary>
    /// <param name="go"></param>
    private void OnBtnUnstorage(GameObject go)
    {

        if (DataMgr.bagData.HasEmptyLocation())
        {
            MPtItemUnstorage.Send(MProtocolManager.SendByteBuffer, itemServerInfo.itemKey);
            UIMixedManager.CloseUIWindow<TipsWindow>();
        }
        else
        {
            UIMixedManager.OpenUIWindow<MessageWindow>((UICallBack)null, "背包已满");
        }
    }

    /// <summary>
    /// Forgets the shown item so the next Show with the same item opens the panel instead of
    /// toggling it closed.
    /// </summary>
    public void Clear()
    {
        itemServerInfo = null;
    }

    #region 按键事件
    /// <summary>
    ///  丢弃btn
    /// </summary>
    /// <param name="o"></param>
    public void OnDropClick(GameObject o)
    {
        string str = string.Format("<color=#FFC300>{0}</color>", "丢弃确认！");
        string str1 = string.Format("<color=#FFC300>{0}</color>", "丢弃的物品将立即消失，无法找回！");
        UIMixedManager.OpenUIWindow<ConfirmWindow>((UICallBack)null, CONFORM_WINDOW_TYPE.OK_CANCEL, str, str1, new Action(DropItem));
        return;
    }

    /// <summary>
    /// 出售btn
    /// </summary>
    /// <param name="o"></param>
    public void OnSellClick(GameObject o)
    {
        string str = string.Format("<color=#FFC300>{0}</color>", "出售确认！");
        string str1 = string.Format("<color=#FFC300>{0}</color>", "出售的物品将立即消失，无法找回！");
        UIMixedManager.OpenUIWindow<ConfirmWindow>((UICallBack)null, CONFORM_WINDOW_TYPE.OK_CANCEL, str, str1, new Action(SellItem));
        return;
    }

    /// <summary>
    /// Same confirmation flow, with EngerDungeon as the action.
    /// </summary>
    public void OnEnterDungeonClick(GameObject o)
    {
        string str = string.Format("<color=#FFC300>{0}</color>", "进入关卡确认！");
        string str1 = string.Format("<color=#FFC300>{0}</color>", "接受挑战吗？");
        UIMixedManager.OpenUIWindow<ConfirmWindow>((UICallBack)null, CONFORM_WINDOW_TYPE.OK_CANCEL, str, str1, new Action(EngerDungeon));
        return;
    }

    /// <summary>
    /// 根据提示类型显示对应按键
    /// </summary>
    /// <param name="tipsType">提示类型</param>
    public void SetButton(TIPS_TYPE tipsType)
    {
        btnEquip.gameObject.SetActive(false);
        btnStorage.gameObject.SetActive(false);
        btnDrop.gameObject.SetActive(false);
        btnSell.gameObject.SetActive(false);
        btnBag.gameObject.SetActive(false);
        btnEnterDungeon.gameObject.SetActive(false);

        switch (tipsType)
        {
            case TIPS_TYPE.BAG_ITEM_DETAILS:
                SetButtonBag();
                break;
            case TIPS_TYPE.STORAGE_ITEM_DETAILS:
                SetButtonStorage();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Chooses the bag buttons from bagAreaType, itemCfgInfo and the active scene, so ShowNormal
    /// must have run first. An equipped item gets an unequip label. A bag item that is not a
    /// dungeon key gets an equip label, shown only when the player's roleId appears in equip_class.
    /// </summary>
    private void SetButtonBag()
    {
        switch (bagAreaType)
        {
            case BAG_AREA_TYPE.EQUIP:
                btnEquip.SetText("卸下");
                btnEquip.gameObject.SetActive(true);
                break;
            case BAG_AREA_TYPE.NON_EQUIP:
                if (itemCfgInfo.type != (int)ItemType.ITEM_TYPE_DUNGEON_KEY)
                {
                    btnEquip.SetText("装备");
                    int _palyerJobID = DataMgr.playerData.roleId;
                    bool isContain = itemCfgInfo.equip_class.Any(itemJobID => itemJobID == _palyerJobID);
                    btnEquip.gameObject.SetActive(isContain);
                }
                break;
            default:
                break;
        }

        // Outside the main UI scene only drop is offered. Inside it, storage and sell are offered,
        // plus enter-dungeon for dungeon keys.
        if (SceneManager.GetActiveScene().buildIndex != (int)MSceneAgent.SceneID.SCENE_MAIN_UI)
        {
            btnDrop.gameObject.SetActive(true);
        }
        else
        {
            btnStorage.gameObject.SetActive(true);
            btnSell.gameObject.SetActive(true);
            if (itemCfgInfo.type == (int)ItemType.ITEM_TYPE_DUNGEON_KEY)
            {
                btnEnterDungeon.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// A stored item can only be moved back to the bag or sold.
    /// </summary>
    private void SetButtonStorage()
    {
        btnBag.gameObject.SetActive(true);
        btnSell.gameObject.SetActive(true);
    }

    /// <summary>
    ///  点击装备
    /// </summary>
    /// <param name="o"></param>
    public void OnEquipUnEquipClick(GameObject o)
    {
        switch ((ItemType)itemCfgInfo.type)
        {
            case ItemType.ITEM_TYPE_WEAPON:
                switch (bagAreaType)
                {
                    case BAG_AREA_TYPE.EQUIP:
                        // A result of 0 from GetEmptyLocation is treated as no free bag slot; in
                        // that case only a warning is logged and the tips window stays open.
                        int emptyLoc0 = DataMgr.bagData.GetEmptyLocation();
                        if (emptyLoc0 != 0)
                        {
                            int itemLoc = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                            // For unequipping, the equipped item's current location is passed
                            // first and the free bag slot second.
                            MPtEquip.Send(MProtocolManager.SendByteBuffer, itemLoc, emptyLoc0);
                            UIMixedManager.CloseUIWindow<TipsWindow>();
                        }
                        else
                        {
                            Debug.LogWarningFormat("Bag is Full !!!");
                        }
                        break;
                    case BAG_AREA_TYPE.NON_EQUIP:
                        // Equipping is finished in weaponPanel, which receives the item and its
                        // config. During the tutorial the tutorial equip event is also raised.
                        weaponPanel.gameObject.SetActive(true);
                        weaponPanel.SetData(itemServerInfo, itemCfgInfo);
                        if (MGameManager.instance.isInTutorial)
                        {
                            EventManager.CallEvent(EventID.TutorialEquipWeapon);
                        }
                        break;
                    default:
                        break;
                }
                break;
            case ItemType.ITEM_TYPE_EXCLUSIVE:
                switch (bagAreaType)
                {
                    case BAG_AREA_TYPE.EQUIP:
                        int emptyLoc0 = DataMgr.bagData.GetEmptyLocation();
                        if (emptyLoc0 != 0)
                        {
                            int itemLoc = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                            MPtEquip.Send(MProtocolManager.SendByteBuffer, itemLoc, emptyLoc0);
                            UIMixedManager.CloseUIWindow<TipsWindow>();
                        }
                        else
                        {
                            Debug.LogWarningFormat("Bag is Full !!!");
                        }
                        break;
                    case BAG_AREA_TYPE.NON_EQUIP:
                        {
                            // Same flow as weapons, but through skillPanel; it raises the same
                            // tutorial event id as the weapon branch.
                            skillPanel.gameObject.SetActive(true);
                            skillPanel.SetData(itemServerInfo, itemCfgInfo);
                            if (MGameManager.instance.isInTutorial)
                            {
                                EventManager.CallEvent(EventID.TutorialEquipWeapon);
                            }
                        }
                        break;
                    default:
                        break;
                }
                break;
            case ItemType.ITEM_TYPE_CLOTH_1:
            case ItemType.ITEM_TYPE_CLOTH_2:
            case ItemType.ITEM_TYPE_CLOTH_3:
            case ItemType.ITEM_TYPE_HAT_1:
            case ItemType.ITEM_TYPE_HAT_2:
            case ItemType.ITEM_TYPE_HAT_3:
            case ItemType.ITEM_TYPE_RING:
            case ItemType.ITEM_TYPE_MANTLE:
                switch (bagAreaType)
                {
                    case BAG_AREA_TYPE.EQUIP:
                        int emptyLoc0 = DataMgr.bagData.GetEmptyLocation();
                        if (emptyLoc0 != 0)
                        {
                            int itemLoc = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                            MPtEquip.Send(MProtocolManager.SendByteBuffer, itemLoc, emptyLoc0);
                            UIMixedManager.CloseUIWindow<TipsWindow>();
                            // Unlike weapons and exclusive items, armor reports success or a full
                            // bag through a MessageWindow.
                            UIMixedManager.OpenUIWindow<MessageWindow>((UICallBack)null, "卸载成功");
                        }
                        else
                        {
                            Debug.LogWarningFormat("Bag is Full !!!");
                            UIMixedManager.OpenUIWindow<MessageWindow>((UICallBack)null, "背包已满");
                        }
                        break;
                    case BAG_AREA_TYPE.NON_EQUIP:
                        // Tries slot types 1 to N, where N is the length of the bag window's equip
                        // item array, and sends the equip request for the first type that
                        // CanEquipToType accepts. The break ends the loop after one send. For
                        // example, if type 3 is the first match, MPtEquip gets 3 and the bag
                        // location. If no type matches, nothing is sent and the window stays open.
                        CommonItem[] commonItemArray = UIMixedManager.GetUI<BagWindow>().equipManager.itemArray;
                        for (int i = 0; i < commonItemArray.Length; i++)
                        {
                            // Slot types are numbered from 1, so array index i maps to type i + 1.
                            int idx = i + 1;
                            int equipType = idx;
                            if (itemServerInfo.itemId > 0 && BagData.CanEquipToType(itemServerInfo.itemId, (EquipType)equipType))
                            {
                                int bagItemLoc = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                                // For equipping, the slot type is passed first and the bag
                                // location second, which is the reverse of the unequip calls
                                // above.
                                MPtEquip.Send(MProtocolManager.SendByteBuffer, equipType, bagItemLoc);
                                UIMixedManager.CloseUIWindow<TipsWindow>();
                                UIMixedManager.OpenUIWindow<MessageWindow>((UICallBack)null, "装备成功");
                                break;
                            }
                        }
                        break;

                    default:
                        break;
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Confirmed drop. Equipped items send MPtDropEquip with their location, bag items send MPtDrop
    /// with their location, and NONE items send MPtItemDelete by item key. The tips window closes
    /// in every case.
    /// </summary>
    private void DropItem()
    {
        switch (bagAreaType)
        {
            case BAG_AREA_TYPE.EQUIP:
                int loc0 = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                MPtDropEquip.Send(MProtocolManager.SendByteBuffer, loc0);
                break;
            case BAG_AREA_TYPE.NON_EQUIP:
                int loc1 = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                MPtDrop.Send(MProtocolManager.SendByteBuffer, loc1);
                break;
            case BAG_AREA_TYPE.NONE:
                MPtItemDelete.Send(itemServerInfo.itemKey);
                break;
            default:
                break;
        }
        UIMixedManager.CloseUIWindow<TipsWindow>();
    }

    /// <summary>
    /// Confirmed sell. Each area has its own message. For EQUIP and NON_EQUIP, a location of 0
    /// means the item was not found there and nothing is sent. NONE sells by key alone. The tips
    /// window closes in every case.
    /// </summary>
    private void SellItem()
    {
        switch (bagAreaType)
        {
            case BAG_AREA_TYPE.EQUIP:
                int loc0 = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                if (loc0 != 0)
                {
                    MPtItemEquipSell.Send(MProtocolManager.SendByteBuffer, itemServerInfo.itemKey, loc0);
                }
                break;
            case BAG_AREA_TYPE.NON_EQUIP:
                int loc1 = DataMgr.bagData.GetItemLocation(itemServerInfo.itemKey);
                if (loc1 != 0)
                {
                    MPtItemBagSell.Send(MProtocolManager.SendByteBuffer, itemServerInfo.itemKey, loc1);
                }
                break;
            case BAG_AREA_TYPE.NONE:
                MPtItemSell.Send(MProtocolManager.SendByteBuffer, itemServerInfo.itemKey);
                break;
            default:
                break;
        }
        UIMixedManager.CloseUIWindow<TipsWindow>();
    }

    /// <summary>
    /// Reads the scene id and dungeon id from the first two config params of the key item, so a key
    /// config needs at least two params. After sending the dungeon request it runs the DropItem
    /// path for the key, which also closes the tips window.
    /// </summary>
    private void EngerDungeon()
    {
        int sceneId = itemCfgInfo.param[0];
        int dungeonId = itemCfgInfo.param[1];
        MPtSingleDungeonKey.Send(MProtocolManager.SendByteBuffer, sceneId, dungeonId);
        DropItem();
    }
    #endregion
    /// <summary>
    /// Fills the armor section: type text, level, HP and DEF main lines, secondary attributes, and
    /// effect text. It then sets the arrow by comparing with the item equipped in the same slot,
    /// using level first and quality as the tiebreak.
    /// </summary>
    private void SetArmorInfo(MPsItemInfo itemServerInfo, MConfig.conf_item item)
    {
        armorInfo.root.SetActive(true);
        string typeStr = "{0}";
        // The type label is red when the player cannot equip the item.
        if (commonInfo.commonItem.cannotEquip.activeSelf)
        {
            typeStr = "<color=red>{0}</color>";
        }
        // Tiers 1, 2 and 3 of cloth and hat share one label each. Ring, mantle and any other type
        // get no type text.
        switch ((ItemType)item.type)
        {
            case ItemType.ITEM_TYPE_CLOTH_1:
            case ItemType.ITEM_TYPE_HAT_1:
                typeStr = string.Format(typeStr, Singleton<LanguageHelper>.Instance.GetText(1009));
                break;
            case ItemType.ITEM_TYPE_CLOTH_2:
            case ItemType.ITEM_TYPE_HAT_2:
                typeStr = string.Format(typeStr, Singleton<LanguageHelper>.Instance.GetText(1010));
                break;
            case ItemType.ITEM_TYPE_CLOTH_3:
            case ItemType.ITEM_TYPE_HAT_3:
                typeStr = string.Format(typeStr, Singleton<LanguageHelper>.Instance.GetText(1011));
                break;
            default:
                typeStr = string.Empty;
                break;
        }

        armorInfo.typeText.text = typeStr;
        MConfig.conf_attr itemAttrCfg = MConfig.Config.attr[itemServerInfo.itemId];
        armorInfo.lvText.text = Singleton<LanguageHelper>.Instance.GetText(1006, item.lv);

        // The attribute map must contain ATTR_HP and ATTR_DEF, because they are read with the
        // indexer. Every secondary attribute is checked with ContainsKey first.
        Dictionary<HeroAttr, int> attrDic = ItemHelper.GetArmorAttr(itemServerInfo.itemId, itemServerInfo.itemKey);

        // For both main values, a value greater than 0 gets the positive prefix, and 0 or below
        // gets the negative prefix.
        string prefix;
        //HP
        if (attrDic[HeroAttr.ATTR_HP] > 0)
        {
            prefix = strPositive;
        }
        else
        {
            prefix = strNegative;
        }
        armorInfo.armorMainAttr.hpText.text = Singleton<LanguageHelper>.Instance.GetText(1016, prefix, attrDic[HeroAttr.ATTR_HP]);
        //DEF
        if (attrDic[HeroAttr.ATTR_DEF] > 0)
        {
            prefix = strPositive;
        }
        else
        {
            prefix = strNegative;
        }
        armorInfo.armorMainAttr.defText.text = Singleton<LanguageHelper>.Instance.GetText(1017, prefix, attrDic[HeroAttr.ATTR_DEF]);
        //初始化副属性
        for (int i = 0; i < armorInfo.subAttrs.Length; i++)
        {
            // Every row is hidden first, so leftover rows from an earlier item do not remain
            // visible.
            armorInfo.subAttrs[i].gameObject.SetActive(false);
        }
        // point is the next free row. Each present attribute takes the next row in the fixed order
        // ATK, SPD, DEX, VIT, CRI, with green text for values above 0 and red otherwise. For
        // example, if only DEX and CRI are present, they fill rows 0 and 1.
        int point = 0;
        //ATK
        if (attrDic.ContainsKey(HeroAttr.ATTR_ATK))
        {
            armorInfo.subAttrs[point].gameObject.SetActive(true);
            if (attrDic[HeroAttr.ATTR_ATK] > 0)
            {
                armorInfo.subAttrs[point].color = Color.green;
                prefix = strPositive;
            }
            else
            {
                armorInfo.subAttrs[point].color = Color.red;
                prefix = strNegative;
            }
            armorInfo.subAttrs[point].text = Singleton<LanguageHelper>.Instance.GetText(1018, prefix, attrDic[HeroAttr.ATTR_ATK]);
            point++;
        }
        //SPD
        if (attrDic.ContainsKey(HeroAttr.ATTR_SPD))
        {
            armorInfo.subAttrs[point].gameObject.SetActive(true);
            if (attrDic[HeroAttr.ATTR_SPD] > 0)
            {
                armorInfo.subAttrs[point].color = Color.green;
                prefix = strPositive;
            }
            else
            {
                armorInfo.subAttrs[point].color = Color.red;
                prefix = strNegative;
            }
            armorInfo.subAttrs[point].text = Singleton<LanguageHelper>.Instance.GetText(1019, prefix, attrDic[HeroAttr.ATTR_SPD]);
            point++;
        }
        //DEX
        if (attrDic.ContainsKey(HeroAttr.ATTR_DEX))
        {
            armorInfo.subAttrs[point].gameObject.SetActive(true);
            if (attrDic[HeroAttr.ATTR_DEX] > 0)
            {
                armorInfo.subAttrs[point].color = Color.green;
                prefix = strPositive;
            }
            else
            {
                armorInfo.subAttrs[point].color = Color.red;
                prefix = strNegative;
            }
            armorInfo.subAttrs[point].text = Singleton<LanguageHelper>.Instance.GetText(1020, prefix, attrDic[HeroAttr.ATTR_DEX]);
            point++;
        }
        //VIT
        if (attrDic.ContainsKey(HeroAttr.ATTR_VIT))
        {
            armorInfo.subAttrs[point].gameObject.SetActive(true);
            if (attrDic[HeroAttr.ATTR_VIT] > 0)
            {
                armorInfo.subAttrs[point].color = Color.green;
                prefix = strPositive;
            }
            else
            {
                armorInfo.subAttrs[point].color = Color.red;
                prefix = strNegative;
            }
            armorInfo.subAttrs[point].text = Singleton<LanguageHelper>.Instance.GetText(1021, prefix, attrDic[HeroAttr.ATTR_VIT]);
            point++;
        }
        //CRI
        if (attrDic.ContainsKey(HeroAttr.ATTR_CRI))
        {
            armorInfo.subAttrs[point].gameObject.SetActive(true);
            if (attrDic[HeroAttr.ATTR_CRI] > 0)
            {
                armorInfo.subAttrs[point].color = Color.green;
                prefix = strPositive;
            }
            else
            {
                armorInfo.subAttrs[point].color = Color.red;
                prefix = strNegative;
            }
            armorInfo.subAttrs[point].text = Singleton<LanguageHelper>.Instance.GetText(1022, prefix, attrDic[HeroAttr.ATTR_CRI]);
            point++;
        }
        //装备效果
        armorInfo.effectText.text = Singleton<LanguageHelper>.Instance.GetText(1023, Singleton<LanguageHelper>.Instance.GetText(item.description));

        // An item the player cannot equip shows no comparison arrow.
        if (commonInfo.commonItem.cannotEquip.activeSelf)
        {
            commonInfo.upDownImage.gameObject.SetActive(false);
            return;
        }
        commonInfo.upDownImage.gameObject.SetActive(true);
        // Starts from the down sprite; the branches below change it or hide the arrow.
        commonInfo.upDownImage.sprite = commonInfo.down;
        MPsBagItemInfo temp = null;
        // Hats and cloth of any tier compare against the Hat and Clothes slots, and ring and
        // mantle against their own slots.
        switch ((ItemType)item.type)
        {
            case ItemType.ITEM_TYPE_HAT_1:
            case ItemType.ITEM_TYPE_HAT_2:
            case ItemType.ITEM_TYPE_HAT_3:
                temp = DataMgr.bagData.GetEquipInfo(EquipType.Hat);
                break;
            case ItemType.ITEM_TYPE_CLOTH_1:
            case ItemType.ITEM_TYPE_CLOTH_2:
            case ItemType.ITEM_TYPE_CLOTH_3:
                temp = DataMgr.bagData.GetEquipInfo(EquipType.Clothes);
                break;
            case ItemType.ITEM_TYPE_RING:
                temp = DataMgr.bagData.GetEquipInfo(EquipType.Ring);
                break;
            case ItemType.ITEM_TYPE_MANTLE:
                temp = DataMgr.bagData.GetEquipInfo(EquipType.Mantle);
                break;
        }
        // An empty slot, either null or with cfgId 0, counts as an upgrade.
        if (temp == null || temp.cfgId == 0)
        {
            commonInfo.upDownImage.sprite = commonInfo.up;
            return;
        }

        // If the equipped item is this same item, there is nothing to compare, so the arrow is
        // hidden.
        if (temp.Equals(itemServerInfo))
        {
            commonInfo.upDownImage.gameObject.SetActive(false);
            return;
        }
        else
        {
            // Higher level shows up. Equal level falls through to quality: higher shows up, equal
            // hides the arrow, lower shows down. Lower level keeps the down sprite set earlier.
            // For example, level 5 against an equipped level 3 shows up.
            int tempLv = MConfig.Config.item[temp.cfgId].lv;
            if (item.lv > tempLv)
            {
                commonInfo.upDownImage.sprite = commonInfo.up;
            }
            else if (item.lv == tempLv)
            {
                int tempQuality = ItemHelper.GetQuality(temp.cfgId, temp.itemKey);
                int curQuality = ItemHelper.GetQuality(item.id, itemServerInfo.itemKey);
                if (curQuality > tempQuality)
                {
                    commonInfo.upDownImage.sprite = commonInfo.up;
                }
                else if (curQuality == tempQuality)
                {
                    commonInfo.upDownImage.gameObject.SetActive(false);
                }
                else
                {
                    commonInfo.upDownImage.sprite = commonInfo.down;
                }
            }
        }
    }

    //物品描述
    private void SetDungeonKeyInfo(MPsItemInfo itemServerInfo, MConfig.conf_item item)
    {
        descriptionInfo.root.SetActive(true);
        descriptionInfo.descriptionText.alignment = TextAnchor.MiddleCenter;
        descriptionInfo.descriptionText.text = Singleton<LanguageHelper>.Instance.GetText(item.description);
        commonInfo.upDownImage.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills the skill section from the live item data found by item key; star count, cooldown and
    /// description all depend on that item's star. It then compares stars with the skill currently
    /// equipped.
    /// </summary>
    private void SetSkillInfo(MPsItemInfo itemServerInfo, MConfig.conf_item item)
    {
        skillInfo.root.SetActive(true);
        MPsItemInfo itemData = DataMgr.itemData.Find(itemServerInfo.itemKey);

        string jobStr = string.Format("");
        for (int i = 0; i < item.equip_class.Count; i++)
        {
            if (i == item.equip_class.Count - 1)
            {
                jobStr += Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[item.equip_class[i]].lang_id);
            }
            else
            {
                jobStr += string.Format("{0}, ", Singleton<LanguageHelper>.Instance.GetText(MConfig.Config.job_class_lang[item.equip_class[i]].lang_id));
            }
        }
        skillInfo.starText.text = Singleton<LanguageHelper>.Instance.GetText(1007, itemData.star);


        MConfig.conf_item_weapon itemWeaponCfg = MConfig.Config.item_weapon[item.id];
        // The weapon config's skill list is indexed by the current star: star 2 uses skill[2]. The
        // star must therefore be less than the list length.
        skillInfo.cdText.text = Singleton<LanguageHelper>.Instance.GetText(1008, MConfig.Config.player_skill[itemWeaponCfg.skill[(int)DataMgr.itemData.items[itemServerInfo.itemKey].star]].cd);
        // The description parameters come from PlayerSkillHelper for this item id and star, not
        // from the cooldown lookup above.
        MConfig.conf_player_skill skillCfg = PlayerSkillHelper.GetCfgData(itemData.itemId, (int)itemData.star);
        if (skillCfg.text_param != null && skillCfg.text_param.Count > 0)
        {
            object[] paras = skillCfg.text_param.ConvertAll<object>(_item => { return _item; }).ToArray();
            skillInfo.descriptionText.text = Singleton<LanguageHelper>.Instance.GetText(item.description, paras);
        }
        else
        {
            skillInfo.descriptionText.text = Singleton<LanguageHelper>.Instance.GetText(item.description);
        }

        if (commonInfo.commonItem.cannotEquip.activeSelf)
        {
            commonInfo.upDownImage.gameObject.SetActive(false);
            return;
        }
        commonInfo.upDownImage.gameObject.SetActive(true);
        //背包中当前装备的技能
        if (DataMgr.bagData.dicEquip.ContainsKey((int)EquipType.Skill))
        {
            // Higher star than the equipped skill shows up, equal hides the arrow, lower shows
            // down. The same item hides the arrow, and no equipped skill shows up.
            MPsBagItemInfo temp = DataMgr.bagData.dicEquip[(int)EquipType.Skill];
            //不是这个技能
            if (!this.itemServerInfo.Equals(temp))
            {
                MPsItemInfo tempData = DataMgr.itemData.Find(temp.itemKey);
                if (itemData.star > tempData.star)
                {
                    commonInfo.upDownImage.sprite = commonInfo.up;
                }
                else if (itemData.star == tempData.star)
                {
                    commonInfo.upDownImage.gameObject.SetActive(false);
                }
                else
                {
                    commonInfo.upDownImage.sprite = commonInfo.down;
                }
            }
            else
            {
                commonInfo.upDownImage.gameObject.SetActive(false);
            }
        }
        else
        {
            commonInfo.upDownImage.sprite = commonInfo.up;
        }

    }

    /// <summary>
    /// Fills the weapon section from the live item data: level, star, damage range, attack-speed
    /// line and secondary attributes. It then compares the same speed-scaled value with the
    /// equipped weapon to set the arrow.
    /// </summary>
    private void SetWeaponInfo(MPsItemInfo itemServerInfo, MConfig.conf_item item)
    {
        weaponInfo.root.SetActive(true);
        MPsItemInfo itemData = DataMgr.itemData.Find(itemServerInfo.itemKey);
        Dictionary<HeroAttr, int> attrDic = ItemHelper.GetWeaponAttr(itemData);
        MConfig.conf_item_weapon itemWeaponCfg = MConfig.Config.item_weapon[itemServerInfo.itemId];

        weaponInfo.lvText.text = Singleton<LanguageHelper>.Instance.GetText(1006, itemData.lv);
        weaponInfo.starText.text = Singleton<LanguageHelper>.Instance.GetText(1007, itemData.star);
        //主属性
        weaponInfo.weaponMainAttr.damageText.text = Singleton<LanguageHelper>.Instance.GetText(1014, attrDic[HeroAttr.MIN_DMG], attrDic[HeroAttr.MAX_DMG]);
        // Main score is the average damage times base_aspd, rounded. For example, damage 10 to 20
        // gives 15, and with base_aspd 1.2 the score is 18. The same score is later compared with
        // the equipped weapon's score.
        float hurtAverage = (attrDic[HeroAttr.MAX_DMG] + attrDic[HeroAttr.MIN_DMG]) / 2.0f;
        float aspd = hurtAverage * itemWeaponCfg.base_aspd;
        int aspdByInt = Mathf.RoundToInt(aspd);
        //SPD
        weaponInfo.weaponMainAttr.attackSpeedText.text = Singleton<LanguageHelper>.Instance.GetText(1015, itemWeaponCfg.base_aspd, aspdByInt);
        //初始化副属性
        for (int i = 0; i < weaponInfo.subAttrs.Length; i++)
        {
            // Every row is hidden before filling, as in the armor section.
            weaponInfo.subAttrs[i].gameObject.SetActive(false);
        }
        // Unlike armor, each attribute is read with the indexer, so the map must contain all seven
        // keys. An attribute takes a row only when its value is not 0, in the fixed order HP, DEF,
        // ATK, SPD, DEX, VIT, CRI.
        int point = 0;
        string prefix;
        //HP
        if (attrDic[HeroAttr.ATTR_HP] != 0)
        {
            weaponInfo.subAttrs[point].gameObject.SetActive(true);
            if (attrDic[HeroAttr.ATTR_HP] > 0)
            {
                weaponInfo.subAttrs[point].color = Color.green;
                prefix = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[point].color = Color.red;
                prefix = strNegative;
            }
            weaponInfo.subAttrs[point].text = Singleton<LanguageHelper>.Instance.GetText(1016, prefix, attrDic[HeroAttr.ATTR_HP]);
            point++;
        }
        //DEF
        if (attrDic[HeroAttr.ATTR_DEF] != 0)
        {
            weaponInfo.subAttrs[point].gameObject.SetActive(true);
            if (attrDic[HeroAttr.ATTR_DEF] > 0)
            {
                weaponInfo.subAttrs[point].color = Color.green;
                prefix = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[point].color = Color.red;
                prefix = strNegative;
            }
            weaponInfo.subAttrs[point].text = Singleton<LanguageHelper>.Instance.GetText(1017, prefix, attrDic[HeroAttr.ATTR_DEF]);
            point++;
        }
        //ATK
        if (attrDic[HeroAttr.ATTR_ATK] != 0)
        {
            weaponInfo.subAttrs[point].gameObject.SetActive(true);
            if (attrDic[HeroAttr.ATTR_ATK] > 0)
            {
                weaponInfo.subAttrs[point].color = Color.green;
                prefix = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[point].color = Color.red;
                prefix = strNegative;
            }
            weaponInfo.subAttrs[point].text = Singleton<LanguageHelper>.Instance.GetText(1018, prefix, attrDic[HeroAttr.ATTR_ATK]);
            point++;
        }
        //SPD
        if (attrDic[HeroAttr.ATTR_SPD] != 0)
        {
            weaponInfo.subAttrs[point].gameObject.SetActive(true);
            if (attrDic[HeroAttr.ATTR_SPD] > 0)
            {
                weaponInfo.subAttrs[point].color = Color.green;
                prefix = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[point].color = Color.red;
                prefix = strNegative;
            }
            weaponInfo.subAttrs[point].text = Singleton<LanguageHelper>.Instance.GetText(1019, prefix, attrDic[HeroAttr.ATTR_SPD]);
            point++;
        }
        //DEX
        if (attrDic[HeroAttr.ATTR_DEX] != 0)
        {
            weaponInfo.subAttrs[point].gameObject.SetActive(true);
            if (attrDic[HeroAttr.ATTR_DEX] > 0)
            {
                weaponInfo.subAttrs[point].color = Color.green;
                prefix = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[point].color = Color.red;
                prefix = strNegative;
            }
            weaponInfo.subAttrs[point].text = Singleton<LanguageHelper>.Instance.GetText(1020, prefix, attrDic[HeroAttr.ATTR_DEX]);
            point++;
        }
        //VIT
        if (attrDic[HeroAttr.ATTR_VIT] != 0)
        {
            weaponInfo.subAttrs[point].gameObject.SetActive(true);
            if (attrDic[HeroAttr.ATTR_VIT] > 0)
            {
                weaponInfo.subAttrs[point].color = Color.green;
                prefix = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[point].color = Color.red;
                prefix = strNegative;
            }
            weaponInfo.subAttrs[point].text = Singleton<LanguageHelper>.Instance.GetText(1021, prefix, attrDic[HeroAttr.ATTR_VIT]);
            point++;
        }
        //CRI
        if (attrDic[HeroAttr.ATTR_CRI] != 0)
        {
            weaponInfo.subAttrs[point].gameObject.SetActive(true);
            if (attrDic[HeroAttr.ATTR_CRI] > 0)
            {
                weaponInfo.subAttrs[point].color = Color.green;
                prefix = strPositive;
            }
            else
            {
                weaponInfo.subAttrs[point].color = Color.red;
                prefix = strNegative;
            }
            weaponInfo.subAttrs[point].text = Singleton<LanguageHelper>.Instance.GetText(1022, prefix, attrDic[HeroAttr.ATTR_CRI]);
            point++;
        }
        //装备效果
        weaponInfo.effectText.text = Singleton<LanguageHelper>.Instance.GetText(1023, Singleton<LanguageHelper>.Instance.GetText(item.description));
        int maxEnergy = ItemHelper.GetWeaponMaxEnergy(itemServerInfo.itemId, itemServerInfo.star);
        int currentEnergy = itemServerInfo.energy;
        // The energy line is always hidden in this view.
        weaponInfo.energyText.enabled = false;
        if (commonInfo.commonItem.cannotEquip.activeSelf)
        {
            commonInfo.upDownImage.gameObject.SetActive(false);
            return;
        }
        commonInfo.upDownImage.gameObject.SetActive(true);
        // Starts from the down sprite, which stays only when the equipped weapon's score is
        // higher.
        commonInfo.upDownImage.sprite = commonInfo.down;

        //背包中当前装备的武器
        if (DataMgr.bagData.dicEquip.ContainsKey((int)EquipType.Weapon))
        {
            // Computes the equipped weapon's score the same way, from its own attributes and
            // base_aspd. A higher score here shows up, equal hides the arrow, lower keeps down. No
            // equipped weapon shows up, and the same item hides the arrow.
            MPsBagItemInfo temp = DataMgr.bagData.dicEquip[(int)EquipType.Weapon];
            //不是这个武器
            if (!this.itemServerInfo.Equals(temp))
            {
                MPsItemInfo tempData = DataMgr.itemData.Find(temp.itemKey);
                Dictionary<HeroAttr, int> tempAttrDic = ItemHelper.GetWeaponAttr(tempData);
                MConfig.conf_item_weapon tempItemWeaponCfg = MConfig.Config.item_weapon[temp.cfgId];
                float tempHurtAverage = (tempAttrDic[HeroAttr.MAX_DMG] + tempAttrDic[HeroAttr.MIN_DMG]) / 2.0f;
                float tempAspd = tempHurtAverage * tempItemWeaponCfg.base_aspd;
                int tempAspdByInt = Mathf.RoundToInt(tempAspd);

                if (aspdByInt > tempAspdByInt)
                {
                    commonInfo.upDownImage.sprite = commonInfo.up;
                }
                else if (aspdByInt == tempAspdByInt)
                {
                    commonInfo.upDownImage.gameObject.SetActive(false);
                }
                else
                {
                    commonInfo.upDownImage.sprite = commonInfo.down;
                }
            }
            else
            {
                commonInfo.upDownImage.gameObject.SetActive(false);
            }
        }
        else
        {
            commonInfo.upDownImage.sprite = commonInfo.up;
        }
    }
}
