/*
 * Runs the in-game HUD window. It wires the move joystick and attack button to the local player,
 * binds each skill slot to either a tap button or a skill joystick, and keeps the level,
 * experience, currency, potion, match and teammate labels in step with shared data. Most updates
 * arrive through handlers registered in Start and StartSub, and those handlers read DataMgr and
 * the config tables rather than relying only on their arguments. OnOpen reconfigures panels by
 * scene type, and Restart unbinds skill input before handing off to the game manager. Start needs
 * the local player to exist, because it subscribes that player's methods directly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Chooses what the shared action button does in OnAction. OnAction has no case for None, so
/// pressing the button in that state does nothing.
/// </summary>
public enum ButtonCommand
{
    None,
    Storage,
    WeaponEnhance,
    Treasure
}

public class MainWindow : UIWindowBase
{
    public GameObject moveStick;
    /// <summary>
    /// skillStick and btnSkill are parallel arrays indexed by skill slot. ShowSkillBtn and
    /// ShowSkillJoystick hide one control of a slot when they show the other. StartSub primes slots
    /// 0 to 3, so both arrays need at least four entries.
    /// </summary>
    public MSkillJoystick[] skillStick;
    public MButton btnAttack;
    public SkillButton[] btnSkill;
    /// <summary>
    /// These are the element badges for the exclusive equipment slots. OnWeaponSkillChangeElement
    /// uses indexes 0, 1 and 2 for Exclusive, Exclusive1 and Exclusive2.
    /// </summary>
    public Image[] skillElements;

    public MButton btnBag;
    public MButton btnPick;
    public MButton btnMap;
    public MButton btnHome;
    public MButton btnTalk;
    public MButton btnStatistic;
    public MButton btnAction;
    public MButton btnChangeWeapon;

    public MButton btnBarrage;
    public MButton btnFriends;

    public MButton btnDiamondSwopGold;

    public MButton btnMatchExit;

    public GameObject winBag;

    /// <summary>
    /// UpdateInfo scales this object's x axis by the experience ratio to draw the bar, rather than
    /// setting a fill amount.
    /// </summary>
    public GameObject imgExp;

    public Text textRole;
    public Text textLv;
    public Text textExp;
    public Text textGold;
    public Text textStone;
    public Text textDiamond;
    public Text textSkillPage;
    public Text textMatchStatus;
    public Text textTimer;
    public Text textTeamLv;
    public Text textTeamName;
    public GameObject circleAreaCountObject;
    /// <summary>
    /// OnOpen shows circleAreaCountObject only when the scene name equals one of these entries
    /// exactly. An empty array hides the counter in every scene.
    /// </summary>
    public string[] circleAreaScenes;

    /// <summary>
    /// ShowBossHP and HideBossHP toggle this object. They respond to the ShowBossHP and DungeonEnd
    /// events.
    /// </summary>
    public GameObject BossHPOject;
    public Text textAttr;

    public string startScene;

    // 技能槽
    public GameObject skillGaugeObject;
    // 摇杆
    public MoveJoystick moveJoystick;
    public GameObject fightDungeonUI;

    public GameObject matchUI;

    // 组队界面
    public GameObject teamUI;
    // 组队界面
    public GameObject teamUIRoot;
    // 组队界面职业
    public Image teamProfession;
    // 组队界面状态栏
    public Image teamBuff;
    // 组队界面血量
    public Slider teamHp;
    public Image imageMatchSucceed;
    public Image imageGuidance;

    public GameObject prefabFlyToBag;

    /// <summary>
    /// Holds the id of the nearby drop, set by PickChange events. A value of zero or less means
    /// there is no drop. The pick button shows only when the id is positive and still present in
    /// the bag's drop dictionary.
    /// </summary>
    int dropId;
    Text textHpPotion;
    Text textMpPotion;
    Text textCircleAreaCount;
    /// <summary>
    /// Set by UiButtonCommand events and read by OnAction. The source is the scene object the
    /// command came from, such as the treasure box that a Treasure command opens.
    /// </summary>
    private ButtonCommand buttonCommand;
    private GameObject buttonCommandSource;
    
    /// <summary>
    /// Keeps the difficulty text between SetTeamCount calls, so a call that leaves it out reuses
    /// the last value. It starts empty, so the label shows no difficulty until one is supplied.
    /// </summary>
    private string numberLevel = string.Empty;

    /// <summary>
    /// Points into the list of other energised weapons and marks which one the next change-weapon
    /// press sends. It wraps around after each send, and it is reset to 0 when the list has shrunk
    /// below it.
    /// </summary>
    int currentWeaponIndex;

    public MainWindow()
    {

    }

    /// <summary>
    /// StartSub finds this button by the child path btnHp instead of taking it from the inspector.
    /// The local skill enable and disable handlers show and hide it.
    /// </summary>
    MButton btnHp;

    void Start()
    {
        var player = MPlayerManager.instance.localPlayer;

        // 注册UIButton事件（绑定Down/Up事件）
        moveJoystick.onMoveStart += player.MoveStart;
        moveJoystick.onMoveEnd += player.MoveEnd;
        moveJoystick.onMove += player.Move;

        btnAttack.onClickDown += player.BeginShoot;
        btnAttack.onClickUp += player.StopShoot;

        for (int i = 0; i < btnSkill.Length; i++)
        {
            // Each button learns its slot number from its array position, so the order in the
            // inspector defines the slot order.
            btnSkill[i].index = i;
        }

        for (int i = 0; i < skillStick.Length; i++)
        {
            skillStick[i].index = i;
        }

        // Passing true includes inactive children, so the text is found even when the circle-area
        // counter starts hidden.
        textCircleAreaCount = circleAreaCountObject.GetComponentInChildren<Text>(true);

        // These handlers run for events raised anywhere through EventManager, including this
        // window's own calls, such as SetRankingButton from OnOpen.
        RegisterEvent(EventID.ShowBossHP, ShowBossHP);
        RegisterEvent(EventID.DungeonEnd, HideBossHP);
        RegisterEvent(EventID.SetTeamCount, SetTeamCount);
        RegisterEvent(EventID.SetRankingButton,SetRankingButton);
        RegisterEvent(EventID.ResetskillSticks,ResetskillSticks);
        RegisterEvent(EventID.SetBtnBarrageActive, SetBtnBarrageActive);
        RegisterEvent(EventID.FightDungeonUIShow, OnFightDungeonUIShow);
        RegisterEvent(EventID.FightDungeonUIHide, OnFightDungeonUIHide);
        // The ranking button starts hidden. Only a SetRankingButton event with true shows it
        // again.
        btnStatistic.gameObject.SetActive(false);
        StartSub();
    }

    protected override void OnUIDestroy()
    {
        RemoveEvent(EventID.ShowBossHP, ShowBossHP);
        RemoveEvent(EventID.DungeonEnd, HideBossHP);
    }

    // 显示Boss血条
    void ShowBossHP(params object[] args)
    {
        BossHPOject.SetActive(true);
    }

    // 关闭Boss血条
    void HideBossHP(params object[] args)
    {
        BossHPOject.SetActive(false);
    }

    /// <summary>
    /// Expects a bool in args[0]. Turning raycastTarget off makes the attack button ignore touches
    /// while it still looks the same.
    /// </summary>
    public void WeaponEnergyStateChanged(params object[] args)
    {
        bool isActive = (bool)args[0];

        var attackImg = btnAttack.GetComponent<Image>();

        attackImg.raycastTarget = isActive;
    }

    /// <summary>
    /// Returns every skill slot to an empty, visible, plain button and strips the player callbacks
    /// from every stick. Then it clears the match panel and flag and calls the game manager's
    /// Restart. Removing a delegate that was never attached has no effect in C#, so the -= lines
    /// can run on sticks that had no callbacks.
    /// </summary>
    public void Restart()
    {
        // 1.UI界面摇杆恢复
        for (int i = 0; i < btnSkill.Length; i++)
        {
            btnSkill[i].index = i;
            // 显示
            btnSkill[i].transform.gameObject.SetActive(true);
            // 解绑全部事件
            btnSkill[i].DisattachAllEvents();
            // 图片重置
            btnSkill[i].buttonImage.sprite = null;
            // 控制模式重置
            btnSkill[i].buttonType = SKILL_BUTTON_TYPE.BUTTON;
        }

        for (int i = 0; i < skillStick.Length; i++)
        {
            skillStick[i].DisattachAllEvents();
            skillStick[i].index = i;
            skillStick[i].onRelease -= MPlayerManager.instance.localPlayer.OnReleaseSkillJoystick;
            skillStick[i].onMove -= MPlayerManager.instance.localPlayer.OnSkillJoystickMove;
            skillStick[i].onClickDown -= MPlayerManager.instance.localPlayer.OnSkillJoystickClickDown;
            skillStick[i].onReset -= MPlayerManager.instance.localPlayer.OnResetSkillJoystick;
            skillStick[i].buttonImage.sprite = null;
        }

        // The guidance image, the match panel and the matching flag are all cleared before
        // MGameManager restarts.
        imageGuidance.gameObject.SetActive(false);

        matchUI.gameObject.SetActive(false);
        MatchManager.instance.isMatching = false;
        MGameManager.instance.Restart();
    }

    // 点击红色药水
    void OnClickHpPotion(GameObject go)
    {
        // Has three outcomes. With potions and missing HP, it sends a use request carrying 100 to
        // MPtUsePotion. With potions and full HP, it shows a full-HP message. With no potions, it
        // shows a not-enough message. The local count is not changed here; the label changes when
        // a potion update message triggers UpdatePotion.
        if (DataMgr.bagData.hpPotion > 0 &&
            MPlayerManager.instance.localPlayer.hp < DataMgr.playerData.hp)
        {
            MPtUsePotion.Send(MProtocolManager.SendByteBuffer, 100);
        }
        else if (DataMgr.bagData.hpPotion > 0 &&
                 MPlayerManager.instance.localPlayer.hp >= DataMgr.playerData.hp)
        {
            UIMixedManager.OpenUIWindow("MessageWindow", null, "HP已满");
        }
        else if (DataMgr.bagData.hpPotion <= 0)
        {
            UIMixedManager.OpenUIWindow("MessageWindow", null, "血瓶数量不足");
        }
    }

    void OnShowMyAttr(object[] args)
    {
        textAttr.gameObject.SetActive(true);
        UpdateAttr();
    }

    void OnAttrUpdate(object[] args)
    {
        UpdateAttr();
    }

    void UpdateAttr()
    {
        // Nothing is built while the text is inactive. OnShowMyAttr activates the text before
        // calling this, so the text is then built.
        if (!textAttr.gameObject.activeInHierarchy)
        {
            return;
        }

        string attrStr = string.Empty;
        // The damage range goes in first, so the length check below is true on every pass and
        // every attribute gets a separator before it. For example, a damage range of 5 to 9 with
        // 120 hp starts the text as damage 5~9, then ",   hp:120", each value wrapped in the green
        // color tag.
        attrStr += string.Format("damage:<color=#7FFF00>{0}~{1}</color>", DataMgr.playerData.weaponMinDamage,
            DataMgr.playerData.weaponMaxDamage);
        // The order of this array sets the display order. Each label comes from GetAttrName and
        // each value from playerData.GetAttr.
        HeroAttr[] list = new HeroAttr[]
        {
            HeroAttr.ATTR_HP,
            HeroAttr.MIN_DMG,
            HeroAttr.MAX_DMG,
            HeroAttr.ATTR_ATK,
            HeroAttr.ATTR_DEF,
            HeroAttr.ATTR_SPD,
            HeroAttr.ATTR_VIT,
            HeroAttr.ATTR_DEX,
            HeroAttr.ATTR_CRI,
        };
        foreach (HeroAttr type in list)
        {
            string n = GetAttrName(type);
            int v = DataMgr.playerData.GetAttr(type);
            if (attrStr.Length > 0)
            {
                attrStr += ",   ";
            }

            attrStr += string.Format("{0}:<color=#7FFF00>{1}</color>", n, v);
        }

        textAttr.text = attrStr;
    }

    /// <summary>
    /// Maps the nine attributes shown in the stats line to short labels. Any other HeroAttr value
    /// returns an empty string.
    /// </summary>
    public static string GetAttrName(HeroAttr attrType)
    {
        string ret = string.Empty;
        switch (attrType)
        {
            case HeroAttr.ATTR_HP:
                ret = "hp";
                break;

            case HeroAttr.ATTR_ATK:
                ret = "atk";
                break;

            case HeroAttr.ATTR_DEF:
                ret = "def";
                break;

            case HeroAttr.ATTR_SPD:
                ret = "speed";
                break;

            case HeroAttr.ATTR_VIT:
                ret = "vit";
                break;

            case HeroAttr.ATTR_DEX:
                ret = "dex";
                break;

            case HeroAttr.ATTR_CRI:
                ret = "cri";
                break;

            case HeroAttr.MIN_DMG:
                ret = "min";
                break;

            case HeroAttr.MAX_DMG:
                ret = "max";
                break;
        }

        return ret;
    }

    /// <summary>
    /// Registers the remaining handlers and then calls several of them directly, so the HUD shows
    /// current data without waiting for the first event. UpdateAttr runs first but returns early
    /// while the stats text is inactive.
    /// </summary>
    void StartSub()
    {
        UpdateAttr();
        RegisterEvent(EventID.AttrUpdate, OnAttrUpdate);
        RegisterEvent(EventID.UiButtonCommand, OnUiButtonCommand);

        btnPick.onClickUp += OnPickClick;
        btnBag.onClickUp += OnBagClick;
        btnHome.onClickUp += OnHomeClick;
        btnTalk.onClickUp += OnTalkClick;
        btnDiamondSwopGold.onClickUp += OnDiamondSwopGoldClick;
        btnBarrage.onClickUp += OnBtnSwitchClick;
        btnFriends.onClickUp += OnBtnFriendsClick;
        btnAction.onClickUp += OnAction;
        btnChangeWeapon.onClickUp += OnChangeWeapon;
        btnStatistic.onClickUp += OnStatisticClick;

        // Both lookups use the child path btnHp, so the prefab must keep that name with a textNum
        // child under it. Transform.Find returns null for a missing path, and GetComponent would
        // then throw.
        textHpPotion = transform.Find("btnHp/textNum").GetComponent<Text>();
        btnHp = transform.Find("btnHp").GetComponent<MButton>();
        btnHp.onClickUp += OnClickHpPotion;
        btnMatchExit.onClickUp += OnMatchExitClick;

        UpdateBtnPick();

        RegisterMsg(ProtoID.MSG_PICK, OnDropUpdate);
        RegisterMsg(ProtoID.MSG_DROP_UPDATE, OnDropUpdate);
        RegisterMsg(ProtoID.MSG_DROP_INIT, OnDropUpdate);

        RegisterMsg(ProtoID.MSG_INIT_PLAYER, OnInitPlayer);
        RegisterMsg(ProtoID.MSG_POTION_UPDATE, OnPotionUpdate);
        RegisterMsg(ProtoID.MSG_MATCH_SUCCEED, OnMatchSucceed);
        RegisterEvent(EventID.ExpChange, OnExpChange);
        RegisterEvent(EventID.PickChange, OnPickChange);
        RegisterEvent(EventID.SkillUI, OnChangeSkillUI);
        RegisterEvent(EventID.CurrencyChange, OnCurrencyChange);
        RegisterEvent(EventID.CircleAreaChange, OnCircleAreaChange);
        RegisterEvent(EventID.MainWindowFlyToBag, OnFlyToBag);
        RegisterEvent(EventID.MainWindowFlyToHpPotion, OnFlyToHpPotion);
        RegisterEvent(EventID.MainWindowFlyToSkillStone, OnFlyToSkillStone);
        RegisterEvent(EventID.DungeonTimerHide, OnDungeonTimerHide);
        RegisterEvent(EventID.TeamUIShow, OnShowTeamUI);
        RegisterEvent(EventID.TeamUIHide, OnHideTeamUI);
        RegisterEvent(EventID.TeamUIInfoUpdate, OnUpdateTeamUIInfo);
        RegisterEvent(EventID.LocalSkillButtonEnable, OnLocalSkillButtonEnable);
        RegisterEvent(EventID.LocalSkillButtonDisable, OnLocalSkillButtonDisable);
        RegisterEvent(EventID.SetMatchUIState, OnSetMatchUIState);
        RegisterEvent(EventID.WeaponSkillChangeElement,OnWeaponSkillChangeElement);
        RegisterEvent(EventID.SetImageGuidanceState, SetImageGuidanceState);
        RegisterEvent(EventID.CircleAreaCountUIHide, OnHideCircleAreaCountUI);
        // These are priming calls. OnChangeSkillUI(null, i) takes the two-argument path with a
        // null first argument, which reads slot i's skill from the equipped exclusive items
        // instead of from event data.
        OnWeaponSkillChangeElement();
        OnChangeSkillUI(null, 0);
        OnChangeSkillUI(null, 1);
        OnChangeSkillUI(null, 2);
        OnChangeSkillUI(null, 3);
        OnExpChange();
        UpdatePotion();
        OnCurrencyChange();
    }

    void OnPotionUpdate(object proto)
    {
        UpdatePotion();
    }

    void UpdatePotion()
    {
        textHpPotion.text = DataMgr.bagData.hpPotion.ToString();
    }

    //设置
    void OnHomeClick(GameObject go)
    {
        UIMixedManager.OpenUIWindow<SettingsWindow>();
    }

    void OnTalkClick(GameObject go)
    {
        UIMixedManager.OpenUIWindow<WeaponEnhanceWindow>();
    }

    void OnInitPlayer(object proto)
    {
        UpdateInfo();
    }

    // 打开主窗口
    public override void OnOpen(params object[] args)
    {
        // 判断传入的参数
        if (args.Length > 0)
        {
            // When any args are given, args[0] must be a boxed int scene type and args[1] a string
            // scene name, or the casts throw. With no args, only the input reset and the info
            // refresh below run.
            int sceneType = (int)args[0];
            string sceneName = (string)args[1];

            // Raised through EventManager, so this window's own SetRankingButton handler hides the
            // ranking button on each open that has args.
            EventManager.CallEvent(EventID.SetRankingButton, false);

            // 选择英雄场景打开MainWindow
            if (sceneType == 1)
            {
                // Index 2 depends on the order of Image components under btnHome.
                // GetComponentsInChildren also counts an Image on btnHome itself.
                btnHome.GetComponentsInChildren<Image>()[2].sprite =
                    ResourceManager.LoadPngFromBundle("icon_window",1) as Sprite;
                fightDungeonUI.gameObject.SetActive(false);
                teamUI.SetActive(false);
                btnFriends.gameObject.SetActive(true);
            }

            // 房间场景打开MainWindow
            else if (sceneType == 19)
            {
                btnHome.GetComponentsInChildren<Image>()[2].sprite =
                    ResourceManager.LoadPngFromBundle("icon_window",0) as Sprite;
                fightDungeonUI.gameObject.SetActive(false);
                teamUI.SetActive(false);
                btnFriends.gameObject.SetActive(false);
                // The room scene resets the match label with a count of 1, which SetTeamCount
                // shows as (1/2).
                SetTeamCount(1);
            }
            // 副本场景打开MainWindow
            else
            {
                // Any scene type other than 1 or 19 lands here and turns the fight UI on. teamUI
                // is left as it was.
                btnHome.GetComponentsInChildren<Image>()[2].sprite =
                    ResourceManager.LoadPngFromBundle("icon_window",1) as Sprite;
                fightDungeonUI.gameObject.SetActive(true);
                btnFriends.gameObject.SetActive(false);
            }

            // The action and pick buttons start hidden on every scene change. Later UiButtonCommand
            // and PickChange events show them again.
            btnAction.transform.parent.gameObject.SetActive(false);
            btnPick.gameObject.SetActive(false);

            // Any does an exact string comparison for each entry. An empty circleAreaScenes array
            // yields false and hides the counter.
            var isCircleAreaScene = circleAreaScenes.Any((name) => sceneName == name);

            if (isCircleAreaScene)
            {
                circleAreaCountObject.SetActive(true);
            }
            else
            {
                circleAreaCountObject.SetActive(false);
            }
        }

        // Runs on every open, with or without args, so skill input and the change-weapon button
        // are re-enabled each time.
        ResetInputButtons();
        UpdateInfo();
    }

    /// <summary>
    /// Reads level and experience from player data and reads the target from the exp config entry
    /// for that level. Example: level 3, 150 exp and a target of 600 give a ratio of 0.25, so the
    /// bar's x scale becomes 0.25 while y stays 2. Experience above the target gives a scale above
    /// 1.
    /// </summary>
    void UpdateInfo()
    {
        int lv = DataMgr.playerData.lv;
        int exp = DataMgr.playerData.exp;
        int tatol = MConfig.Config.exp[lv].exp;
        // Casting before the division avoids integer division, which would give 0 for any
        // experience below the target.
        float expRatio = (float)exp / tatol;
        textLv.text = string.Format("等级:{0}", lv);
        textExp.text = string.Format("经验:{0}/{1}", exp, tatol);
        imgExp.transform.localScale = new Vector3(expRatio, 2.0f, 1f);
    }

    void OnPickChange(params object[] args)
    {
        // args[0] must be a boxed int. Passing 0 clears the pick, and UpdateBtnPick then hides the
        // button.
        dropId = (int) args[0];
        UpdateBtnPick();
    }

    void OnDropUpdate(object proto)
    {
    }

    void UpdateBtnPick()
    {
        // A drop removed from dicDrop hides the button at the next check, even if dropId still
        // holds its id.
        if (dropId > 0 && DataMgr.bagData.dicDrop.ContainsKey(dropId))
        {
            btnPick.gameObject.SetActive(true);
        }
        else
        {
            btnPick.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Raises SkillUiEnable for other listeners. It also undoes the disabled, half-transparent
    /// state that OnChangeWeapon puts the change-weapon button into during its cooldown.
    /// </summary>
    void ResetInputButtons()
    {
        EventManager.CallEvent(EventID.SkillUiEnable);

        btnChangeWeapon.enabled = true;
        btnChangeWeapon.GetComponent<Image>().color = Color.white;
    }

    /// <summary>
    /// Checks the drop again before sending, because bag data can change after the button was
    /// shown; a drop that is gone only hides the button. Items with id 100 are limited by the hp
    /// potion count against MConstant.GetConstant(4). Other items need a free bag slot. Nothing
    /// local changes on a send; later messages and events update the UI.
    /// </summary>
    void OnPickClick(GameObject go)
    {
        if (dropId > 0 && DataMgr.bagData.dicDrop.ContainsKey(dropId))
        {
            int itemId = DataMgr.bagData.dicDrop[dropId].itemId;
            if (itemId == 100)
            {
                if (DataMgr.bagData.hpPotion < MConstant.GetConstant(4))
                {
                    MPtPick.Send(MProtocolManager.SendByteBuffer, dropId);
                }
                else
                {
                    UIMixedManager.OpenUIWindow("MessageWindow", null, "血瓶已满");
                }
            }
            else
            {
                if (DataMgr.bagData.HasEmptyLocation())
                {
                    MPtPick.Send(MProtocolManager.SendByteBuffer, dropId);
                }
                else
                {
                    UIMixedManager.OpenUIWindow("MessageWindow", null, "背包数量达到上限");
                }
            }
        }
        else
        {
            btnPick.gameObject.SetActive(false);
        }
    }

    /// <summary>
    ///     背包
    /// </summary>
    /// <param name="go"></param>
    void OnBagClick(GameObject go)
    {
        UIMixedManager.OpenUIWindow<BagWindow>();
    }

    /// <summary>
    ///  排行榜
    /// </summary>
    /// <param name="go"></param>
    private void OnStatisticClick(GameObject go)
    {
        UIMixedManager.OpenUIWindow<DungeonFightStatisticWindow>();
    }

    void OnExpChange(params object[] args)
    {
        UpdateInfo();
    }

    /// <summary>
    /// Accepts three argument shapes. A single slot hides that slot. (null, slot) reads the skill
    /// from the equipped exclusive items. (buttonType, slot, skillId) uses the given values. The
    /// last two shapes do nothing while the player's skillBase is null.
    /// </summary>
    void OnChangeSkillUI(params object[] args)
    {
        if (args.Length == 1)
        {
            int slot = (int) args[0];
            HideSkillButtonAndJoystick(slot);
        }
        else
        {
            int skillId = 0;
            if (MPlayerManager.instance.localPlayer.skillBase != null)
            {
                SKILL_BUTTON_TYPE buttonType = SKILL_BUTTON_TYPE.BUTTON;
                int index = (int) args[1];
                // Raised here and again inside whichever Show or Hide helper runs, so listeners
                // get SkillIdentifierUnlock twice for the same index on this path.
                EventManager.CallEvent(EventID.SkillIdentifierUnlock, index);

                if (args[0] == null)
                {
                    // Slots 0 to 2 take their skill id from the Exclusive, Exclusive1 and
                    // Exclusive2 equipment, and slot 3 uses the fixed value 101. Any other index
                    // leaves exclusiveType at 0.
                    int exclusiveType = 0;
                    if (index == 0) //空SlotBtn
                    {
                        exclusiveType = DataMgr.bagData.GetExclusiveSkillId(EquipType.Exclusive);
                    }
                    else if (index == 1) //Q
                    {
                        exclusiveType = DataMgr.bagData.GetExclusiveSkillId(EquipType.Exclusive1);
                    }
                    else if (index == 2) //W
                    {
                        exclusiveType = DataMgr.bagData.GetExclusiveSkillId(EquipType.Exclusive2);
                    }
                    else if (index == 3) //Awake
                    {
                        int skill = 101;
                        exclusiveType = skill;
                    }

                    // An id of 0 or less leaves buttonType at BUTTON and skillId at 0. The slot
                    // still takes the button branch below if skillBase has an entry for it.
                    if (exclusiveType > 0)
                    {
                        // The config's button_type integer is cast straight to SKILL_BUTTON_TYPE,
                        // so config values must follow the enum's numbering.
                        buttonType = (SKILL_BUTTON_TYPE) MConfig.Config.player_skill[exclusiveType].button_type;
                        skillId = exclusiveType;
                    }
                }
                else
                {
                    buttonType = (SKILL_BUTTON_TYPE) args[0];
                    skillId = (int) args[2];
                }

                // Whether the slot is visible follows the player's skillBase entry, not the
                // equipment. A null entry hides both controls.
                if (MPlayerManager.instance.localPlayer.skillBase[index] != null)
                {
                    MPlayerManager.instance.localPlayer.skillBase[index].SetBtnShot(btnAttack);

                    // The two button types go to ShowSkillBtn and the four joystick types go to
                    // ShowSkillJoystick. Any other value changes neither control, so the slot
                    // keeps its previous state.
                    switch (buttonType)
                    {
                        case SKILL_BUTTON_TYPE.BUTTON:
                        case SKILL_BUTTON_TYPE.BUTTON_CHARGE:

                            ShowSkillBtn(buttonType, index, skillId);

                            break;
                        case SKILL_BUTTON_TYPE.JOYSTICK_DIR:
                        case SKILL_BUTTON_TYPE.JOYSTICK_POS:
                        case SKILL_BUTTON_TYPE.JOYSTICK_DIR_CHARGE:
                        case SKILL_BUTTON_TYPE.JOYSTICK_POS_CHARGE:

                            ShowSkillJoystick(buttonType, index,skillId);

                            break;
                    }
                }
                else
                {
                    HideSkillButtonAndJoystick(index);
                }
            }
        }
    }

    /// <summary>
    /// Shows the stick for the slot and subscribes the four player callbacks to it. A C# event runs
    /// a handler once per subscription, so these += lines come right after DisattachAllEvents. The
    /// slot's button is hidden and its events detached, so the slot answers only through the stick.
    /// </summary>
    private void ShowSkillJoystick(SKILL_BUTTON_TYPE buttonType, int index,int skillID)
    {
        EventManager.CallEvent(EventID.SkillIdentifierUnlock, index);
        // 显示控制摇杆
        skillStick[index].transform.gameObject.SetActive(true);
        skillStick[index].buttonType = buttonType;
        skillStick[index].DisattachAllEvents();
        // 技能摇杆 回调
        skillStick[index].onMove += MPlayerManager.instance.localPlayer.OnSkillJoystickMove;
        skillStick[index].onRelease += MPlayerManager.instance.localPlayer.OnReleaseSkillJoystick;
        skillStick[index].onClickDown += MPlayerManager.instance.localPlayer.OnSkillJoystickClickDown;
        skillStick[index].onReset += MPlayerManager.instance.localPlayer.OnResetSkillJoystick;
        // 技能摇杆 显示图片
        skillStick[index].buttonImage.sprite = ResourceManager.LoadPngFromBundle("icon_skill", MConfig.Config.player_skill[skillID].prefab_id) as Sprite;
        // 隐藏技能按钮
        btnSkill[index].transform.gameObject.SetActive(false);
        btnSkill[index].DisattachAllEvents();
    }

    /// <summary>
    /// Mirrors ShowSkillJoystick. It shows the button with its events reattached, hides the stick
    /// and removes the four player callbacks from it; -= has no effect for a callback that is not
    /// attached.
    /// </summary>
    private void ShowSkillBtn(SKILL_BUTTON_TYPE buttonType, int index,int skillID)
    {
        EventManager.CallEvent(EventID.SkillIdentifierUnlock, index);
        // 显示技能按钮
        btnSkill[index].transform.gameObject.SetActive(true);
        btnSkill[index].buttonType = buttonType;
        btnSkill[index].DisattachAllEvents();
        btnSkill[index].AttachAllEvents();
        // 技能按钮 显示图片
        btnSkill[index].buttonImage.sprite = ResourceManager.LoadPngFromBundle("icon_skill", MConfig.Config.player_skill[skillID].prefab_id) as Sprite;
        // 隐藏技能摇杆
        skillStick[index].transform.gameObject.SetActive(false);
        skillStick[index].onRelease -= MPlayerManager.instance.localPlayer.OnReleaseSkillJoystick;
        skillStick[index].onMove -= MPlayerManager.instance.localPlayer.OnSkillJoystickMove;
        skillStick[index].onClickDown -= MPlayerManager.instance.localPlayer.OnSkillJoystickClickDown;
        skillStick[index].onReset -= MPlayerManager.instance.localPlayer.OnResetSkillJoystick;
    }

    /// <summary>
    /// Hides both controls but detaches no events. A later Show call rebinds the slot.
    /// </summary>
    private void HideSkillButtonAndJoystick(int index)
    {
        EventManager.CallEvent(EventID.SkillIdentifierUnlock, index);
        btnSkill[index].transform.gameObject.SetActive(false);
        skillStick[index].transform.gameObject.SetActive(false);
    }

    /// <summary>
    /// Ignores its args and redraws all four totals from currency data, so any one currency event
    /// refreshes every label.
    /// </summary>
    void OnCurrencyChange(params object[] args)
    {
        textGold.text = DataMgr.currencyData.gold.ToString();
        textStone.text = DataMgr.currencyData.stone.ToString();
        textDiamond.text = DataMgr.currencyData.diamond.ToString();
        textSkillPage.text = DataMgr.currencyData.skill_page.ToString();
    }

    void OnCircleAreaChange(params object[] args)
    {
        // Expects two boxed ints. For example, 3 and 5 show "3/5".
        int nowCount = (int) args[0];
        int maxCount = (int) args[1];
        textCircleAreaCount.text = $"{nowCount}/{maxCount}";
    }

    /// <summary>
    /// Storage and WeaponEnhance only open windows. Treasure sends the box's id and world position,
    /// destroys the box object and resets the treasure guide. With no source set, Treasure does
    /// nothing, and None does nothing in any case.
    /// </summary>
    void OnAction(GameObject go)
    {
        switch (buttonCommand)
        {
            case ButtonCommand.Storage:

                UIMixedManager.OpenUIWindow<StorageWindow>();

                break;

            case ButtonCommand.WeaponEnhance:

                UIMixedManager.OpenUIWindow<EquipManageWindow>();

                break;

            case ButtonCommand.Treasure:

                if (buttonCommandSource != null)
                {
                    var box = buttonCommandSource.GetComponent<TreasureBox>();
                    MPtTreasure.Send(MProtocolManager.SendByteBuffer, box.treasureId, box.transform.position);
                    Destroy(buttonCommandSource);
                    OtherPlayerIndicatorManager.instance.TreasureGuidReset();
                }

                break;
        }
    }

    /// <summary>
    /// When param[0] is true, the action button is shown with command param[1]. param[2], when it
    /// is not null, replaces the source object; a null param[2] keeps the previous source. When
    /// param[0] is false, the command and source are cleared and the button is hidden.
    /// </summary>
    void OnUiButtonCommand(params object[] param)
    {
        bool b = (bool) param[0];
        if (b)
        {
            buttonCommand = (ButtonCommand) param[1];
            if (param[2] != null)
            {
                buttonCommandSource = param[2] as GameObject;
            }

            btnAction.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            buttonCommand = ButtonCommand.None;
            buttonCommandSource = null;
            btnAction.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Cycles through the other weapons that have energy. Example with three guids and index 2: it
    /// sends guid[2], then the index becomes (2+1)%3 = 0. If the list has shrunk to two while the
    /// index is 2, the check resets the index to 0 before sending. An empty list returns before any
    /// send or cooldown.
    /// </summary>
    private void OnChangeWeapon(GameObject go)
    {
        List<int> otherWeaponsHasMagicEnergyGuids = DataMgr.bagData.GetOtherWeaponHasEnergyWeapons();

        if (otherWeaponsHasMagicEnergyGuids.Count == 0)
        {
            return;
        }

        if (currentWeaponIndex > otherWeaponsHasMagicEnergyGuids.Count - 1)
        {
            currentWeaponIndex = 0;
        }

        MPtEquipReplace.Send(MProtocolManager.SendByteBuffer, 1, otherWeaponsHasMagicEnergyGuids[currentWeaponIndex]);

        currentWeaponIndex = (currentWeaponIndex + 1) % otherWeaponsHasMagicEnergyGuids.Count;

        // Disabling the MButton component blocks presses, and the half alpha greys the button.
        // Delay restores both after one second, and ResetInputButtons restores them earlier when
        // the window opens.
        btnChangeWeapon.enabled = false;

        btnChangeWeapon.GetComponent<Image>().color = new Color(1, 1, 1, .5f);

        Delay(1f, () =>
        {
            btnChangeWeapon.enabled = true;

            btnChangeWeapon.GetComponent<Image>().color = Color.white;
        });
    }

    /// <summary>
    /// param[0] is the sprite and param[1] a Vector3 used as the anchored position inside this
    /// window. The copy then tweens in world space to the bag button over one second and is
    /// destroyed when it arrives. A null sprite skips the effect, but param[1] is still unboxed, so
    /// it must exist.
    /// </summary>
    void OnFlyToBag(params object[] param)
    {
        Sprite flyImg = param[0] as Sprite;
        Vector3 startPos = (Vector3) param[1];

        if (flyImg != null)
        {
            Image flyImage = Instantiate(prefabFlyToBag, transform).GetComponent<Image>();
            flyImage.GetComponent<RectTransform>().anchoredPosition = startPos;
            flyImage.sprite = flyImg;
            LeanTween.move(flyImage.gameObject, btnBag.transform.position, 1).setOnComplete(() =>
            {
                Destroy(flyImage.gameObject);
            });
        }
    }

    /// <summary>
    /// Uses the same flight as OnFlyToBag, but the icon ends at the hp potion counter text.
    /// </summary>
    void OnFlyToHpPotion(params object[] param)
    {
        Sprite flyImg = param[0] as Sprite;
        Vector3 startPos = (Vector3) param[1];

        if (flyImg != null)
        {
            Image flyImage = Instantiate(prefabFlyToBag, transform).GetComponent<Image>();
            flyImage.sprite = flyImg;
            flyImage.GetComponent<RectTransform>().anchoredPosition = startPos;
            LeanTween.move(flyImage.gameObject, textHpPotion.transform.position, 1).setOnComplete(() =>
            {
                Destroy(flyImage.gameObject);
            });
        }
    }

    /// <summary>
    /// Uses the same flight again, ending at the skill page text. Message 153 is sent only in the
    /// completion callback, after the icon lands, not when the flight starts.
    /// </summary>
    void OnFlyToSkillStone(params object[] param)
    {
        Sprite flyImg = param[0] as Sprite;
        Vector3 startPos = (Vector3) param[1];

        if (flyImg != null)
        {
            Image flyImage = Instantiate(prefabFlyToBag, transform).GetComponent<Image>();
            flyImage.sprite = flyImg;
            flyImage.GetComponent<RectTransform>().anchoredPosition = startPos;
            LeanTween.move(flyImage.gameObject, textSkillPage.transform.position, 1).setOnComplete(() =>
            {
                Destroy(flyImage.gameObject);
                MProtocolManager.Send(153); //领取技能石
            });
        }
    }

    /// <summary>
    /// Formats the timer with one decimal place; for example, 12.36 shows as 12.4.
    /// </summary>
    void OnDungeonTimer(params object[] param)
    {
        textTimer.text = string.Format("{0:f1}", MonoSingleton<DungeonTimer>.instance.time);
    }

    void OnDungeonTimerShow(params object[] param)
    {
        textTimer.gameObject.SetActive(true);
    }

    void OnDungeonTimerHide(params object[] param)
    {
        // The text is set to 0 before the timer is hidden, so the next show does not display the
        // previous run's time.
        textTimer.text = "0";
        textTimer.gameObject.SetActive(false);
    }

    void OnFightDungeonUIShow(params object[] args)
    {
        fightDungeonUI.gameObject.SetActive(true);
    }

    void OnFightDungeonUIHide(params object[] args)
    {
        fightDungeonUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// args[0] is printed as the current member count out of 2. args[1], when present, replaces the
    /// stored difficulty. A non-null args[2] switches the status to team matching. Example: (2, 3)
    /// gives the difficulty label with 3, the random-match status and a gold (2/2).
    /// </summary>
    void SetTeamCount(params object[] args)
    {
        string teamCount = args[0].ToString();
        string count = $"<color=#D8A03A>{"(" + teamCount + "/2)"}</color>";
        string status = "随机匹配中...";

        if (args.Length > 1&& args[1]!= null)
        {
            numberLevel = args[1].ToString();
        }
        
        if (args.Length > 2 && args[2] != null)
        {
            status = "组队匹配中";
        }
        textMatchStatus.text = "难度" + numberLevel + status + count;
    }

    void SetRankingButton(params object[] args)
    {
        bool isActive = (bool) args[0];
        btnStatistic.gameObject.SetActive(isActive);
    }

    void ResetskillSticks(params object[] args)
    {
        for (int i = 0; i < skillStick.Length; i++)
        {
            // Calls OnReSet on every stick, hidden or not.
            skillStick[i].OnReSet();
        }
    }

    /// <summary>
    /// 弹幕显示控制
    /// </summary>
    void SetBtnBarrageActive(params object[] args)
    {
        // A call with no args is ignored instead of throwing.
        if (args.Length > 0)
        {
            var isActive = (bool) args[0];
            btnBarrage.gameObject.SetActive(isActive);
        }
    }

    /// <summary>
    ///  弹幕按钮
    /// </summary>
    void OnBtnSwitchClick(GameObject go)
    {
        UIMixedManager.OpenUIWindow<BarrageWindow>();
    }

    /// <summary>
    ///  好友按钮
    /// </summary>
    public void OnBtnFriendsClick(GameObject go)
    {
        UIMixedManager.OpenUIWindow<FriendsWindow>();
    }

    void OnShowTeamUI(params object[] args)
    {
        // Does nothing in the tutorial scene. It expects five args in a fixed order: hero type
        // boxed as short, level, name, and max hp and hp both boxed as ushort. A null arg leaves
        // its field unchanged, but all five positions must exist. Example: max hp 400 and hp 100
        // set the slider to 0.25.
        if (!MSceneManager.instance.isInTutorialScene)
        {
            teamUI.gameObject.SetActive(true);
            teamHp.gameObject.SetActive(true);

            if (args[0] != null)
            {
                var heroType = (short) args[0];
                teamProfession.sprite = ResourceManager.LoadPngFromBundle("icon_player_type", heroType) as Sprite;
            }

            if (args[1] != null)
            {
                var heroLevel = args[1].ToString();
                textTeamLv.text = "Lv. " + heroLevel;
            }

            if (args[2] != null)
            {
                var playerName = args[2].ToString();
                textTeamName.text = playerName;
            }

            if (args[3] != null && args[4] != null)
            {
                var maxHp = (ushort) args[3];
                var hp = (ushort) args[4];
                teamHp.value = (float)hp / maxHp;
            }
        }
    }

    void OnHideTeamUI(params object[] args)
    {
        teamUI.gameObject.SetActive(false);
    }

    void OnUpdateTeamUIInfo(params object[] args)
    {
        // The args are level, max hp boxed as int, hp boxed as ushort, and buff type boxed as int.
        // OnShowTeamUI unboxes max hp as ushort, so each sender must box it to match the handler
        // it targets.
        if (args[0] != null)
        {
            var heroLevel = args[0].ToString();
            textTeamLv.text = "Lv. " + heroLevel;
        }

        if (args[1] != null && args[2] != null)
        {
            var maxHp = (int) args[1];
            var hp = (ushort) args[2];

            // Hp of 0 marks the teammate as dead: the bar is zeroed and hidden, the profession
            // icon is reset to entry 0 and a message opens. This happens each time an hp of 0
            // arrives.
            if(hp>0)
                teamHp.value = (float) hp / maxHp;
            else
            {
                teamHp.value = 0;
                teamHp.gameObject.SetActive(false);
                teamProfession.sprite = ResourceManager.LoadPngFromBundle("icon_player_type", 0) as Sprite;
                UIMixedManager.OpenUIWindow<MessageWindow>(null, "队友阵亡");
            }
        }

        if (args[3] != null)
        {
            var buffType = (int) args[3];
            BuffManager.instance.UpdateBuffIcon(buffType);
        }
    }

    // 本地玩家按钮禁用
    void OnLocalSkillButtonDisable(params object[] args)
    {
        // Greys every skill button, every stick and the attack button, and turns off their
        // raycasts so touches pass through them. It also hides the potion button.
        // OnLocalSkillButtonEnable reverses each of these changes.
        for (int i = 0; i < btnSkill.Length; i++)
        {
            Image skillBtn = btnSkill[i].GetComponent<Image>();
            skillBtn.color = Color.gray;
            skillBtn.raycastTarget = false;
        }

        for (int i = 0; i < skillStick.Length; i++)
        {
            Image skillBtn = skillStick[i].GetComponent<Image>();
            skillBtn.color = Color.gray;
            skillBtn.raycastTarget = false;
        }

        btnAttack.GetComponent<Image>().color = Color.gray;
        btnAttack.GetComponent<Image>().raycastTarget = false;
        btnHp.gameObject.SetActive(false);
    }

    // 本地玩家按钮可用
    void OnLocalSkillButtonEnable(params object[] args)
    {
        for (int i = 0; i < btnSkill.Length; i++)
        {
            Image skillBtn = btnSkill[i].GetComponent<Image>();
            skillBtn.color = Color.white;
            skillBtn.raycastTarget = true;
        }

        for (int i = 0; i < skillStick.Length; i++)
        {
            Image skillBtn = skillStick[i].GetComponent<Image>();
            skillBtn.color = Color.white;
            skillBtn.raycastTarget = true;
        }

        btnAttack.GetComponent<Image>().color = Color.white;
        // This also turns the attack raycast back on after WeaponEnergyStateChanged may have
        // switched it off.
        btnAttack.GetComponent<Image>().raycastTarget = true;
        btnHp.gameObject.SetActive(true);
    }

    private void OnDiamondSwopGoldClick(GameObject go)
    {
        UIMixedManager.OpenUIWindow<MallWindow>();
    }

    // 设置匹配窗口可用性
    void OnSetMatchUIState(params object[] args)
    {
        // Showing the panel also shows the exit button and hides the success image. Hiding the
        // panel leaves those two children as they were.
        if (args.Length > 0)
        {
            var isActive = (bool) args[0];
            matchUI.gameObject.SetActive(isActive);
            if (isActive)
            {
                btnMatchExit.gameObject.SetActive(isActive);
                imageMatchSucceed.gameObject.SetActive(!isActive);
            }
        }
    }

    void OnMatchExitClick(GameObject go)
    {
        matchUI.gameObject.SetActive(false);
        MatchManager.instance.isMatching = false;
        if (MatchManager.instance.isFriendMatching)
        {
            MPtMatchFriendAskDisagree.Send(MPlayerManager.instance.localPlayer.key);
        }
        else
        {
            MProtocolManager.Send(ProtoID.MSG_MATCH_CANCEL);
        }
    }

    // 匹配成功界面弹出
    void OnMatchSucceed(object p)
    {
        // p must be an MPtMatchSuccess. The as cast returns null for any other type. The label is
        // then set to the green finished text, and the countdown window opens with 10 seconds and
        // the match key.
        var proto = p as MPtMatchSuccess;
        int matchKey = proto.matchKey;
        EventManager.CallEvent(EventID.SetTeamCount, 2);

        imageMatchSucceed.gameObject.SetActive(true);
        var status = $"<color=#2ae89e>{"匹配完毕！准备倒计时"}</color>";
        textMatchStatus.text = status;
        int waitTime = 10; //多人匹配倒计时几秒后进入匹配场景
        UIMixedManager.OpenUIWindow<JumpToMultipleWindow>(null, waitTime, matchKey);
    }

    /// <summary>
    /// Redraws the element art for the main weapon and the three exclusive slots from the equipped
    /// items. The attack button always gets a weapon-type icon, using entry 0 when no weapon is
    /// equipped. Each badge is enabled only when its item exists and its element is not
    /// ELEMENT_NONE; otherwise it is disabled.
    /// </summary>
    void OnWeaponSkillChangeElement(params object[] args)
    {
        var attackButton = btnAttack.GetComponent<Image>();
        // The button's own Image comes first in GetComponentsInChildren, so [1] is the first Image
        // below it.
        var attButtonElement = btnAttack.GetComponentsInChildren<Image>()[1];

        //主按钮
        if (DataMgr.bagData.GetEquipInfo(EquipType.Weapon) != null)
        {
            if (!attButtonElement.enabled)
                attButtonElement.enabled = true;

            // Each slot looks up the equipment's cfgId in item_weapon, so exclusive items also
            // need entries in that table.
            var weaponId = DataMgr.bagData.GetEquipInfo(EquipType.Weapon).cfgId;
            var eleType = MConfig.Config.item_weapon[weaponId].element;
            attackButton.sprite = ResourceManager.LoadPngFromBundle("icon_weapon_type", eleType) as Sprite;
            if (eleType != (int) WeaponElementType.ELEMENT_NONE)
            {
                attButtonElement.sprite =
                    ResourceManager.LoadPngFromBundle("icon_skill_weapon_element", eleType) as Sprite;
        }
            else
            {
                attButtonElement.enabled = false;
            }
        }
        else
        {
            attackButton.sprite = ResourceManager.LoadPngFromBundle("icon_weapon_type", 0) as Sprite;
        attButtonElement.enabled = false;
        }

        //专属武功1
        if (DataMgr.bagData.GetEquipInfo(EquipType.Exclusive) != null)
        {
            if (!skillElements[0].enabled)
                skillElements[0].enabled = true;

            var weaponId = DataMgr.bagData.GetEquipInfo(EquipType.Exclusive).cfgId;
            var eleType = MConfig.Config.item_weapon[weaponId].element;
            if (eleType != (int) WeaponElementType.ELEMENT_NONE)
            {
                skillElements[0].sprite =
                    ResourceManager.LoadPngFromBundle("icon_skill_weapon_element", eleType) as Sprite;
            }
            else
            {
                skillElements[0].enabled = false;
            }
        }
        else
        {
            skillElements[0].enabled = false;
        }

        //专属武功2
        
        if (DataMgr.bagData.GetEquipInfo(EquipType.Exclusive1) != null)
        {
            if(!skillElements[1].enabled)
                skillElements[1].enabled = true;

            int weaponId = DataMgr.bagData.GetEquipInfo(EquipType.Exclusive1).cfgId;
            int eleType = MConfig.Config.item_weapon[weaponId].element;
            if (eleType != (int) WeaponElementType.ELEMENT_NONE)
            {
                skillElements[1].sprite =
                    ResourceManager.LoadPngFromBundle("icon_skill_weapon_element", eleType) as Sprite;
            }
            else
            {
                skillElements[1].enabled = false;
            }
        }
        else
        {
            skillElements[1].enabled = false;
        }

        //专属武功3
        
        if (DataMgr.bagData.GetEquipInfo(EquipType.Exclusive2) != null)
        {
            if(!skillElements[2].enabled)
                skillElements[2].enabled = true;
            
            var weaponId = DataMgr.bagData.GetEquipInfo(EquipType.Exclusive2).cfgId;
            var eleType = MConfig.Config.item_weapon[weaponId].element;
            if (eleType != (int) WeaponElementType.ELEMENT_NONE)
            {
                skillElements[2].sprite =
                    ResourceManager.LoadPngFromBundle("icon_skill_weapon_element", eleType) as Sprite;
            }
            else
            {
                skillElements[2].enabled = false;
            }
        }
        else
        {
            skillElements[2].enabled = false;
        }

    }

    void SetImageGuidanceState(params object[] args)
    {
        // Ignores its args. The guidance image follows only whether the scene manager reports
        // being in a dungeon.
        if (MSceneManager.instance.isInDungeon)
        {
            imageGuidance.gameObject.SetActive(true);
        }
        else
        {
            imageGuidance.gameObject.SetActive(false);
        }
    }

    void OnHideCircleAreaCountUI(params object[] args)
    {
        // Only the two rank dungeon types hide the counter and move the team panel to local y -80.
        // Other types set the panel back to 0 and leave the counter as it was.
        var dungeonType = DataMgr.dungeonData.dungeonType;
        if (dungeonType == DungeonType.Rank || dungeonType == DungeonType.RankMul)
        {
            teamUIRoot.GetComponent<RectTransform>().SetLocalPositionY(-80f);
            circleAreaCountObject.SetActive(false);
        }
        else
        {
            teamUIRoot.GetComponent<RectTransform>().SetLocalPositionY(0f);
        }
    }
}
