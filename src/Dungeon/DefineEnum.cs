/*
 * Declares shared enums, three delegate types, a small value type, a config interface and a class
 * of ushort message identifiers, with no runtime logic of its own. Each enum fixes names to
 * integer values, either explicitly or implicitly from zero in declaration order. That means
 * reordering or inserting members can change what a cast or stored integer means. Several enums
 * start at 1, so their default value matches no named member. The message identifiers are
 * compile-time constants, so every number is compiled into the code that reads it.
 */
using System;
using UnityEngine;

/// <summary>
/// 资源加载位置
/// </summary>
public enum ResLoadLocation
{
    /// <summary>
    /// Explicit values 0 to 3 tie each location to a fixed number, so reordering these members does
    /// not change what a cast integer means.
    /// </summary>
    Resource = 0,
    Streaming = 1,
    Persistent = 2,
    Cache = 3
}

/// <summary>
/// UI对话框类型
/// </summary>
public enum UIType
{
    /// <summary>
    /// Members take implicit values 0 to 5 in declaration order, so inserting a member in the
    /// middle shifts every later value; for example, PopUp is 4 now and would become 5.
    /// </summary>
    GameUI,
    Fixed,
    Normal,
    TopBar,
    PopUp,
    MessageUI
}

/// <summary>
/// Game UI window state.
/// </summary>
public enum WindowState
{
    /// <summary>
    /// None is 0, so it is the value of any WindowState field that has not been assigned.
    /// </summary>
    None,
    PlayingAnimation,
    Idle
}

/// <summary>
/// Values begin at 1, so default(SmithTabType) is 0 and matches no named member; a cast such as
/// (SmithTabType)0 still compiles and runs, and Enum.IsDefined returns false for it.
/// </summary>
public enum SmithTabType
{
    Weapon = 1,
    Skill = 2,
    Sell = 3,
}

/// <summary>
/// Weapon and Skill carry the same numbers 1 and 2 as in SmithTabType, so casting between the two
/// enums keeps those members aligned; Sell, value 3, has no counterpart here.
/// </summary>
public enum SmithCostViewType
{
    Weapon = 1,
    Skill = 2,
}

public enum StorageTabType
{
    /// <summary>
    /// All takes 0, the default, and the six item kinds follow as 1 to 6; Weapon and Skill share
    /// their numbers with SmithTabType.
    /// </summary>
    All = 0,
    Weapon = 1,
    Skill = 2,
    Hat = 3,
    Cloth = 4,
    Ring = 5,
    Mantle = 6,
}

public enum TaskTabType
{
    /// <summary>
    /// Implicit values run 0 to 3, so Npc1 is 0 and NpcSpecial is 3.
    /// </summary>
    Npc1,
    Npc2,
    Npc3,
    NpcSpecial,
}

/// <summary>
/// 武器、技能元素枚举
/// </summary>
public enum WeaponElementType
{
    /// <summary>
    /// ELEMENT_NONE is 0, the default, and the three elements take 1 to 3.
    /// </summary>
    ELEMENT_NONE,
    ELEMENT_WATER,
    ELEMENT_FIRE,
    ELEMENT_WOOD,
}

/// <summary>
/// 排行榜职业类型
/// </summary>
public enum RecordByRole
{
    /// <summary>
    /// None is 0, the five single roles take 1 to 5, and Double is 6.
    /// </summary>
    None,
    warrior,
    Ranger,
    Magician,
    Minister,
    Ninja,
    Double
}

/// <summary>
/// 排行榜地区类型
/// </summary>
public enum RecordByArea
{
    None,
    Chinese,
    Friends,
}

/// <summary>
/// 技能ID枚举
/// </summary>
public enum SkillId
{
    /// <summary>
    /// The only member is set to 1, so default(SkillId) is 0 and matches no name.
    /// </summary>
    WhirlWind = 1,
}

/// <summary>
/// 技能按钮类型枚举
/// </summary>
public enum SKILL_BUTTON_TYPE
{
    /// <summary>
    /// The three plain kinds take 0 to 2 and their charge variants 3 to 5 in the same order, so
    /// each charge variant equals its plain kind plus 3; for example, JOYSTICK_DIR is 1 and
    /// JOYSTICK_DIR_CHARGE is 4.
    /// </summary>
    BUTTON,
    JOYSTICK_DIR,
    JOYSTICK_POS,
    BUTTON_CHARGE,
    JOYSTICK_DIR_CHARGE,
    JOYSTICK_POS_CHARGE
}

public enum SKILL_STATE
{
    /// <summary>
    /// NONE is 0, so an unassigned SKILL_STATE reads as NONE.
    /// </summary>
    NONE,
    ACTIVE,
    CANCEL
}

/// <summary>
/// 技能能量恢复方式
/// </summary>
public enum SkillPowerRecoverType
{
    /// <summary>
    /// NONE is 0 and the three recovery kinds take 1 to 3.
    /// </summary>
    NONE,
    TIME,
    HIT,
    GOT_DAMAGE,
}

/// <summary>
/// 屏幕区域（用于释放技能）
/// </summary>
public enum SCREEN_AREA
{
    /// <summary>
    /// NONE is 0 and the four corners take 1 to 4.
    /// </summary>
    NONE,
    LEFT_TOP,
    RIGHT_TOP,
    LEFT_BOTTOM,
    RIGHT_BOTTOM
}

/// <summary>
/// 性别类型
/// </summary>
public enum Gender
{
    /// <summary>
    /// UNKNOW is 0, so an unassigned Gender reads as UNKNOW.
    /// </summary>
    UNKNOW,
    MALE,
    FEMALE
}

namespace Dungeon
{
    /// <summary>
    /// 生成步骤枚举
    /// </summary>
    public enum GENERATE_STEP
    {
        OPEN_AREA, // spawn open area recursively
        CLOSE_AREA // then spawn close area
    }

    /// <summary>
    /// 区域类型枚举
    /// </summary>
    public enum AREA_TYPE
    {
        /// <summary>
        /// The two CLOSE kinds take 0 and 1 and the two OPEN kinds take 2 and 3.
        /// </summary>
        CLOSE_NORMAL,
        CLOSE_BIG,
        OPEN_NORMAL,
        OPEN_TUNNEL
    }

    /// <summary>
    /// 区域任意方向(左右上下)
    /// </summary>
    public enum AREA_DIRECTION
    {
        /// <summary>
        /// NONE is 0, then TOP 1, RIGHT 2, BOTTOM 3 and LEFT 4, a clockwise order starting at the
        /// top.
        /// </summary>
        NONE,
        TOP,
        RIGHT,
        BOTTOM,
        LEFT
    }

    /// <summary>
    /// 概率模式
    /// </summary>
    public enum PROBABILITY_MODE
    {
        /// <summary>
        /// ALL_THE_SAME is 0, so it is the default mode.
        /// </summary>
        ALL_THE_SAME,
        BY_AREA_TYPE,
        OPEN_NORMAL_THEN_ROOM_TUNNEL,
    }
}

/// <summary>
/// 回调方法
/// </summary>
/// <param name="proto">传入数据</param>
public delegate void ProtocalHander(object proto);

/// <summary>
/// Handlers receive the window plus a params array, so a caller may pass any number of extra
/// arguments, and each handler has to check the array's length and cast its items itself.
/// </summary>
public delegate void UICallBack(UIWindowBase UI, params object[] objs);

/// <summary>
/// The signature carries a UICallBack along with the window and the same kind of argument array, so
/// a handler has both at hand when it invokes callBack.
/// </summary>
public delegate void UIAnimCallBack(UIWindowBase UIbase, UICallBack callBack, params object[] objs);

/// <summary>
/// Groups a ByteBuffer with an int position in one value type; assigning a Struct copies both
/// fields.
/// </summary>
public struct Struct
{
    public int bb_pos;
    public ByteBuffer bb;
}

public static class ProtoID
{
    /// <summary>
    /// Every identifier is a const ushort, so values must lie between 0 and 65535, and code that
    /// reads a constant holds its number directly, picking up a change here only once that code is
    /// rebuilt.
    /// </summary>
    public const ushort MSG_INIT_PLAYER = 1;
    public const ushort MSG_SYNC_POSITION = 2;
    public const ushort MSG_SHOOT = 3;
    public const ushort MSG_HURT_MONSTER = 4;
    public const ushort MSG_GET_REWARD = 5;
    public const ushort MSG_ENTER_DUNGEON = 6;
    public const ushort MSG_GET_HURT = 7;
    public const ushort MSG_LEVEL_UP = 8;
    public const ushort MSG_GAIN_EXPERIENCE = 9;
    public const ushort MSG_SYNC_MONSTER_POSITION = 10;
    public const ushort MSG_SYNC_PLAYER_SHOOT = 11;
    public const ushort MSG_SYNC_PLAYER_HURT = 12;
    public const ushort MSG_BE_HURT_BY_MONSTER = 13;
    public const ushort MSG_SYNC_MONSTER_BULLET = 14;
    public const ushort MSG_ROLE_FALL_DMG = 15;
    public const ushort MSG_FALL_SOUND_DEMAGE = 16;
    public const ushort MSG_DUNGEON_CONTROL = 17;

    /// <summary>
    /// The numbers rise in blocks with gaps, such as 57, 59 and 82 to 90, that no constant here
    /// takes; every value in this class is distinct, so each number maps back to a single name.
    /// </summary>
    public const ushort MSG_DUNGEON_INFO = 18;
    public const ushort MSG_GENERATE_DUNGEON = 19;
    public const ushort MSG_CHANGE_DUNGEON = 20;
    public const ushort MSG_MONSTER_TARGET_DISTANCE = 21;
    public const ushort MSG_DELETE_PLAYER = 22;
    public const ushort MSG_MONSTER_DEAD = 23;
    public const ushort MSG_MONSTER_KILLED = 24;
    public const ushort MSG_MONSTER_SHOOT = 25;

    public const ushort MSG_MONSTER_INFO = 26;
    public const ushort MSG_PLAYER_INFO = 27;
    public const ushort MSG_MONSTER_DETECTION_DISTANCE = 28;
    public const ushort MSG_LOGIN = 29;
    public const ushort MSG_BOSS_PROGRESS = 30;
    public const ushort MSG_EXP_CHANGE = 31;
    public const ushort MSG_CREATE_RECORD = 32;
    public const ushort MSG_DELET_RECORD = 33;
    public const ushort MSG_START_RECORD = 34;
    public const ushort MSG_RECORD = 35;

    public const ushort MSG_ATTR_UPDATE = 36;    //( 对定制的角色属性结构进行刷新)
    public const ushort MSG_PLAYER_DEAD = 37;
    public const ushort MSG_PICK = 38;          // 主角拾取道具
    public const ushort MSG_DROP = 39;          // 主角放下道具
    public const ushort MSG_EQUIP = 40;         // 主角对自己穿戴
    public const ushort MSG_TAKEOFF = 41;       // 主角对自己脱下
    public const ushort MSG_DROP_EQUIP = 42;    // 怪物的装备掉落广播
    public const ushort MSG_TANKOFF_DROP = 43;  // 玩家脱下的装备掉落广播
    public const ushort MSG_CHANGE_ITEM_LOCATION = 44; // 背包道具位置互换
    public const ushort MSG_DROP_UPDATE = 45;   // 包含技能充能及金币
    public const ushort MSG_BAG_INIT = 46;      // 背包初始化
    public const ushort MSG_BAG_UPDATE = 47;    // 背包更新
    public const ushort MSG_DROP_INIT = 48;     // 掉落物初始化
    public const ushort MSG_BAG_DELETE = 49;    // 背包道具销毁（废弃现与MSG_BAG_PICK_DROP二合一）
    public const ushort MSG_USE_POTION = 50;    // 使用药水
    public const ushort MSG_EQUIP_UPDATE = 51;  // 装备槽位初始化
    public const ushort MSG_POTION_UPDATE = 52;  // 药水槽位初始化
    public const ushort MSG_HP_CHANGE = 53;  // HP改变（血量上限为100）
    public const ushort MSG_EQUIP_REPLACE = 54;  //装备置换（比如武器2切换至武器1，宗师按钮留给客户端，非置换而是移动且曾经的主武器不掉落）
    public const ushort MSG_TRANSPORT = 55;  //传送
    public const ushort MSG_PLAYER_INFO_UPDATE = 56;  //更新玩家生存状态

    /// <summary>
    /// 58 sits between 56 and 60, with 57 and 59 left free.
    /// </summary>
    public const ushort MSG_BUFF_UPDATE = 58;

    public const ushort MSG_DELETE_MONSTER = 60;

    public const ushort MSG_SKILL = 70;            // 技能请求 
    public const ushort MSG_SKILL_BEGIN = 71;       //技能释放
    public const ushort MSG_SKILL_BULLET = 72;      //飓风带来的子弹
    public const ushort MSG_SKILL_CHARGE_BEGIN = 73;
    public const ushort MSG_MAGIC_CIRCLE_TRIGGER = 74;
    public const ushort MSG_SUMMON_TO_DUNGEON = 75;
    public const ushort MSG_IS_CIRCLE_TRIGGERRED = 76;
    public const ushort MSG_MONSTER_BUFF = 77;
    public const ushort MSG_WEAPON_ENERGY_EMPTY = 78;
    public const ushort MSG_WEAPON_ENERGY_EXIST = 79;
    public const ushort MSG_CURRENT_COSTUME_UPDATE = 80;
    public const ushort MSG_UNLOCK_COSTUME = 81;

    public const ushort MSG_WEAPON_ENERGY_CHARGE = 91;
    public const ushort MSG_WEAPON_DEFAULT = 92;
    public const ushort MSG_WEAPON_MAIN_RESET = 93;
    public const ushort MSG_ACTIVE_MAGICAL_CIRCLE = 94;


    public const ushort MSG_ITEM_ALL = 101;   //          返回自身拥有的所有物品
    public const ushort MSG_ITEM_ENHANCE = 102;   // 进行某件装备的强化
    public const ushort MSG_ITEM_EVOLVE = 103;   //             进行某件装备的进化
    public const ushort MSG_ITEM_NEW = 104;   //              道具获得通知，获得物品时流水中实体发来的
    public const ushort MSG_ITEM_DELETE = 105;   //           通知客户端某个Item被删除的通知    
    public const ushort MSG_ITEM_BAG_SELL = 106;   // 背包出售
    public const ushort MSG_ITEM_STORAGE = 107;   //背包进仓库
    public const ushort MSG_ITEM_UNSTORAGE = 108;  // 仓库出背包
    public const ushort MSG_ITEM_EQUIP_SELL = 109; // 已装备出售
    public const ushort MSG_ITEM_SELL = 110; // 未装备出售
    public const ushort MSG_ENERGY_RECOVER_ALL = 120;
    public const ushort MSG_ENERGY_RECOVER_NEW = 121;
    public const ushort MSG_ENERGY_RECOVER_FINISH = 122;
    public const ushort MSG_BAG_ADD_ITEM = 123;   //一次获得物品通知背包添加（时机：地城奖励、邮件附件） update:2016-1-24  
    public const ushort MSG_OTHER_RECORD_ITEM = 124;   //其他玩家操作装备的广播  update:2016-1-24  
    
    public const ushort MSG_CURRENCY_INIT = 150;
    public const ushort MSG_CURRENCY_CHANGE_TEMP = 151;
    public const ushort MSG_CURRENCY_GOLD_UPDATE = 152;
    public const ushort MSG_CURRENCY_SKILL_PAGE_PICK = 153;
    // 地城
    public const ushort MSG_DUNGEON_LEVEL = 160;
    public const ushort MSG_DUNGEON_SINGLE = 161;
    public const ushort MSG_SINGLE_DUNGEON_KEY = 162;
    public const ushort MSG_EXIT_SINGLE_DUNGEON = 163;

    // 组队
    public const ushort MSG_MATCH_ROOM_PLAYER_INFO = 170;
    public const ushort MSG_MATCH_START = 171;
    public const ushort MSG_MATCH_ROOM_REMOVE_PLAYER = 172;
    public const ushort MSG_MATCH_READY = 173;
    public const ushort MSG_MATCH_CANCEL = 174;
    public const ushort MSG_MATCH_SUCCEED = 175;
    public const ushort MSG_MATCH_FRIEND_ASK = 176;
    public const ushort MSG_MATCH_FRIEND_ASK_AGREE = 177;
    public const ushort MSG_MATCH_FRIEND_ASK_DISAGREE = 178;
    public const ushort MSG_MATCH_ERROR = 179;

    // 怪物ai控制器
    public const ushort MSG_MONSTER_SKILL_HIT = 200;
    public const ushort MSG_BOSS_SKILL_EVERY_PLAYER_POSITION = 201;
    public const ushort MSG_MONSTER_ANIMATION = 202;
    public const ushort MSG_MONSTER_SKILL_INVINCIBLE = 203;
    public const ushort MSG_BOSS_SKILL_EVERY_PLAYER_KEY = 204;
    public const ushort MSG_MONSTER_ANIMATION_RUN = 205;

    //结算
    public const ushort MSG_DUNGEON_STATISTIC = 300;

    //宝箱
    public const ushort MSG_TREASURE = 301;

    public const ushort MSG_TUTORIAL_BEGIN = 305;

    // 任务系统
    public const ushort MSG_TASK_INIT = 310;
    public const ushort MSG_TASK_UPDATE = 311;
    public const ushort MSG_TASK_FINISH = 312;
    public const ushort MSG_TASK_ITEM_FINISH = 313;
    
    // 世界聊天
    public const ushort MSG_CHAT_ENABLE = 330;
    public const ushort MSG_CHAT_DISABLE = 331;
    public const ushort MSG_CHAT_SEND = 332;
    public const ushort MSG_CHAT_RECEIVE = 333;

    // 排行榜(最短通关时间)
    public const ushort MSG_RANK_ENTER = 340;
    public const ushort MSG_RANK_GET = 341;
    public const ushort MSG_RANK_TIME_SEND = 342;
    public const ushort MSG_RANK_BE_HIT = 343;

    // 排行榜(最高通关等级)
    public const ushort MSG_RANK_BEST_LEVEL = 344;

    //排行榜（双人最短通关时间）  
    public const ushort MSG_RANK_DOUBLE_GET = 345;
    public const ushort MSG_RANK_DOUBLE_TIME_SEND = 346;

    public const ushort MSG_PLAYER_GAMEOVER = 350;

    public const ushort MSG_ROLE_UNLOCK = 351;

    // 好友系统
    public const ushort MSG_FRIENDS_INIT = 360;
    public const ushort MSG_FRIEND_DELETE = 361;
    /// <summary>
    /// 362 is skipped between MSG_FRIEND_DELETE at 361 and this constant at 363.
    /// </summary>
    public const ushort MSG_FRIEND_ASK_AGREE = 363;
    public const ushort MSG_FRIEND_ASK_DECLINE = 364;
    public const ushort MSG_FRIEND_ASK_SEND = 365;
    public const ushort MSG_FRIEND_SEARCH = 366;
    public const ushort MSG_FRIENDS_UPDATE = 367;
    public const ushort MSG_FRIEND_RECENT_MATCH_DELETE = 368;
    public const ushort MSG_FRIEND_FOUND_NEW_PLAYER = 369;
    public const ushort MSG_FRIEND_NOT_FOUND = 370;

    public const ushort MSG_BLACK_MARKET_DRAW = 401;
    public const ushort MSG_MALL_BUY = 410;
    public const ushort MSG_DROP_GOLD = 450;
    public const ushort MSG_DROP_COLA = 451;

    public const ushort MSG_GM_CMD = 900;

    /// <summary>
    /// Time, error and ping take 997 to 999, the largest values in the class.
    /// </summary>
    public const ushort MSG_TIME = 997;
    public const ushort MSG_ERROR = 998;
    public const ushort MSG_PING = 999;
}

/// <summary>
/// 品质枚举
/// </summary>
public enum Quality
{
    /// <summary>
    /// NONE is 0 and the qualities take 1 to 4 in declaration order: white, blue, purple, gold.
    /// </summary>
    NONE,
    QUALITY_WHITE,
    QUALITY_BLUE,
    QUALITY_PURPLE,
    QUALITY_GOLD
}

public enum ScoreType
{
    /// <summary>
    /// S is set to 1 and A, B and C follow as 2, 3 and 4, so default(ScoreType) is 0 and matches no
    /// grade.
    /// </summary>
    S = 1,
    A,
    B,
    C,
}

/// <summary>
/// 技能具体位置
/// </summary>
public enum SkillIndex
{
    /// <summary>
    /// None is 0 and each SkillN has the value N, so casting 3 to SkillIndex gives Skill3.
    /// </summary>
    None,
    Skill1,
    Skill2,
    Skill3,
    Skill4,
}

public enum TIPS_TYPE
{
    /// <summary>
    /// NONE is 0, so an unassigned TIPS_TYPE reads as NONE.
    /// </summary>
    NONE,
    BAG_ITEM_DETAILS,
    DEFAULE_SKILL,
    SIMPLE_INFO,
    STORAGE_ITEM_DETAILS,
}

namespace MConfig
{
    /// <summary>
    /// Implementers supply three parameterless members: Parse and Clear return nothing, and GetName
    /// returns a string.
    /// </summary>
    public interface IConfigData
    {
        void Parse();

        void Clear();

        string GetName();
    }
}

/// <summary>
/// Type of possible Pointer Locations
/// </summary>
public enum bl_Guidance
{
    /// <summary>
    /// Explicit values put the four straight directions at 0 to 3 and the four diagonals at 4 to 7.
    /// </summary>
    Up = 0,
    Down = 1,
    Left = 2,
    Right = 3,
    LeftUp = 4,
    RightUp = 5,
    LeftDown = 6,
    RightDown = 7,
}

namespace UnityEngine.Tilemaps
{
    //
    // 摘要:
    //     The type of information stored in GridInformation slots.
    [Serializable]
    internal enum GridInformationType
    {
        //
        // 摘要:
        //     32-bit Integer
        Integer = 0,
        //
        // 摘要:
        //     String
        String = 1,
        //
        // 摘要:
        //     32-bit Float
        Float = 2,
        //
        // 摘要:
        //     64-bit Double
        Double = 3,
        //
        // 摘要:
        //     An Object derived from the Object class.
        UnityObject = 4,
        //
        // 摘要:
        //     32-bit Color
        Color = 5
    }
}
