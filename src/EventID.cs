/// <summary>
/// Maps each named game or UI event to a fixed integer id. The ids are grouped loosely by feature,
/// with unassigned ranges between groups. Every value in the class is unique, so one number never
/// names two events. The members are const, so their values are compiled into each assembly that
/// uses them, and renumbering one means rebuilding those assemblies.
/// </summary>
public static class EventID
{
    //事件ID命名规则: 功能模块(类)名+行为+后缀(可选)
    public const int PlayerDieEnd = 1;
    public const int ExpChange = 2;
    public const int PlayerInit = 3;
    public const int PickChange = 4;
    public const int LeaveDungeon = 5;
    public const int EnterDungeon = 6;

    public const int GM_SHOW_MY_ATTR = 7;
    public const int AttrUpdate = 8;
    public const int GM_SHOW_MONSTER_ATTR = 9;
    public const int BagWeaponUpdate = 10;
    public const int DropItemDestroySelf = 11;
    public const int HpUpdate = 12;
    public const int SkillPowerUpdate = 13;
    public const int SkillUI = 14;
    public const int BagExclusiveUpdate = 15;
    public const int ItemSingleClicked = 16;
    public const int CloseWindow = 17;
    public const int ItemRefresh = 18;
    public const int ItemAdd = 19;
    public const int ItemDelete = 20;
    public const int CurrencyChange = 21;
    public const int CircleAreaChange = 22;
    public const int ShowBossHP = 23;
    public const int BossHPChanged = 24;
    public const int SkillGaugeChanged = 25;
    public const int SkillStartCharge = 26;
    public const int SkillEndCharge = 27;
    public const int SkillButtonPointerExit = 28;
    public const int ActiveSkillCD = 29;
    public const int WeaponEnergyStateChanged = 30;
    public const int UiButtonCommand = 31;
    public const int SkillUiDisable = 32;

    /// <summary>
    /// RoleInit starts the costume group at 33, carrying on directly after SkillUiDisable (32) with
    /// no gap.
    /// </summary>
    public const int RoleInit = 33;
    public const int CostumeTabSelected = 34;
    public const int CostumeItemSelected = 35;
    public const int CostumePartClear = 36;
    public const int CostumePartReset = 37;
    public const int CostumeUnlockedRefresh = 38;
    public const int CostumeUnlockedInsert = 39;

    /// <summary>
    /// The sequence jumps from 39 to 50, leaving 40 to 49 unassigned; a new id may take any unused
    /// number as long as it matches no existing constant.
    /// </summary>
    public const int EnergyRecoveringAll = 50;
    public const int EnergyRecoveringNew = 51;
    public const int EnergyRecoveringFinish = 52;
    public const int EnergyUpdate = 53;
    public const int EnergyRecoveringLockedSlot = 54;
    /// <summary>
    /// DropBagItem (60), DropItem (125) and DropItemDestroySelf (11) are three separate numbers, so
    /// a comparison against one never matches the others.
    /// </summary>
    public const int DropBagItem = 60;
    
    /// <summary>
    /// SkillUiEnable (61) and SkillUiDisable (32) are not adjacent, so neither can be computed from
    /// the other by adding or subtracting one.
    /// </summary>
    public const int SkillUiEnable = 61;

    public const int StorageTabSelected = 65;
    public const int EquipManageTabSelected = 66;

    public const int LocalPlayerLevelUp = 70;

    public const int Invincible = 80;

    public const int RandomMatch = 90;
    public const int FriendMatch = 91;
    public const int FriendRankMatch = 92;

    /// <summary>
    /// Tutorial ids run from 94 to 97, then ShowMessage takes 98, and the sequence continues
    /// without gaps up to 115.
    /// </summary>
    public const int TutorialEquipWeapon = 94;
    public const int TutorialBagOpen = 95;
    public const int TutorialItemClick = 96;
    public const int TutorialBagClose = 97;

    public const int ShowMessage = 98;

    public const int MainWindowFlyToBag = 99;

    public const int SmithItemSelect = 100;
    public const int SmithTabSelected = 101;

    public const int ResetSkillCD = 102;

    public const int MainWindowFlyToHpPotion = 103;

    public const int SetTeamCount = 104;

    public const int SetRankingButton = 105;

    public const int MainWindowFlyToSkillStone = 106;

    //重置技能棒读条
    public const int ResetskillSticks = 107;

    public const int SetBtnBarrageActive = 108;

    public const int DetoryBarrageItem = 109;

    public const int TaskInit = 110;
    public const int TaskProgressChanged = 111;
    public const int TaskTabSelected = 112;
    public const int TaskItemChooseChanged = 113;
    public const int TaskFinish = 114;

    public const int UpdateSkills = 115;

	/// <summary>
	/// Dungeon timer ids start at 120, after a gap of 116 to 119 following UpdateSkills (115).
	/// </summary>
	public const int DungeonTimer = 120;
	public const int DungeonTimerShow = 121;
	public const int DungeonTimerHide = 122;

	public const int DropItem = 125;

    public const int SceneChange = 130;
    public const int StaticDungeonGenerated = 131;

    public const int FightDungeonUIShow = 132;
    public const int FightDungeonUIHide = 133;

    public const int TeamUIShow = 134;
    public const int TeamUIHide = 135;
    public const int TeamUIInfoUpdate = 136;

    /// <summary>
    /// These local skill button ids (137, 138) differ from SkillUiDisable and SkillUiEnable, so the
    /// two pairs are distinct events.
    /// </summary>
    public const int LocalSkillButtonDisable = 137;
    public const int LocalSkillButtonEnable = 138;

    public const int SetMatchUIState = 139;

    public const int SetSelectMaskState = 140;


    public const int FriendsInit = 141;
    public const int FriendsUpdate = 142;
    public const int FriendsDelete = 143;
    public const int FriendsNumberChanged = 144;
    /// <summary>
    /// Jumps from 144 to 150, so 145 to 149 are unassigned.
    /// </summary>
    public const int FriendsTabSelected = 150;

    public const int WeaponSkillChangeElement = 151;

    public const int RankingInfoUpdate = 152;
    public const int RankDungeonSettleScores = 153;
    public const int RankingDungeonInfoUpdate = 154;

    public const int DungeonInfo = 155;

    public const int BagSelectStateUpdate = 156;

    public const int DungeonEnd = 157;
    public const int BossFightStop = 158;
    public const int BossFightStart = 159;
    public const int BossButtonOpen = 160;
    public const int BossDoorOpen = 161;

    public const int MatchInfoUpdate = 162;

    public const int SkillClickCharge = 163;

    public const int GameReset = 164;
    public const int TaskNew = 165;
    public const int UIFunctionRefresh = 166;

    public const int MainWindowFlyToCoin = 167;
    /// <summary>
    /// The value 168 is skipped between MainWindowFlyToCoin (167) and this value (169).
    /// </summary>
    public const int SetImageGuidanceState = 169;
    public const int CircleAreaCountUIHide = 170;
    public const int SkillIdentifierUnlock = 171;
    public const int ResetEquipment = 172;
}
