/*
 * Routes incoming messages, by ushort protocol id, to handlers registered in a static table, and
 * sends bare ids. HandleProtocol is the entry point: it skips ids with no registration, builds a
 * message object through the ParseProtocal switch, and calls the registered delegate only when
 * that result is non-null. Some ids are instead parsed by a static StaticParse and passed straight
 * to a manager. A few hand the raw ByteBuffer to their handlers. Every field is static, so
 * registrations and the send builder are shared by all callers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MProtocolManager {
    /// <summary>
    /// Holds one multicast delegate per id. An id is a key here exactly when HandleProtocol parses
    /// its messages.
    /// </summary>
    private static Dictionary<ushort, ProtocalHander> dicEvent = new Dictionary<ushort, ProtocalHander>();
    /// <summary>
    /// A single builder, constructed with 1024, is shared by every Send call and is reset by each
    /// of them before sending.
    /// </summary>
    public static FlatBufferBuilder SendByteBuffer = new FlatBufferBuilder(1024);

    private static MPtMonsterShoot ptMonsterShoot = new MPtMonsterShoot();
    private static MPtPlayerSyncPosition ptPlayerSyncPosition = new MPtPlayerSyncPosition();
    private static MPtMonsterSyncPosition ptMonsterSyncPosition = new MPtMonsterSyncPosition();
    private static MPtSyncPlayerShoot ptSyncPlayerShoot = new MPtSyncPlayerShoot();
    private static MPtMonsterInfos ptMonsterInfos = new MPtMonsterInfos();

    public const int MessageIDSize = 6;

    public const float shortToFloatDivider = 16f;

    /// <summary>
    /// 添加事件监听
    /// </summary>
    /// <param name="id"></param>
    /// <param name="handler"></param>
    public static void Register(ushort id, ProtocalHander handler) {
        // Adding to an existing id chains the new handler after the current ones, so they run in
        // registration order. Registering the same handler twice makes it run twice per message.
        // For a new id the handler is stored as is, null included.
        if (dicEvent.ContainsKey(id)) {
            dicEvent[id] = (ProtocalHander)Delegate.Combine(dicEvent[id], handler);
        } else {
            dicEvent[id] = handler;
        }
    }

    /// <summary>
    /// 移除事件监听
    /// </summary>
    /// <param name="id"></param>
    /// <param name="handler"></param>
    public static void Remove(ushort id, ProtocalHander handler) {
        if (dicEvent.ContainsKey(id)) {
            // Delegate.Remove takes off only the last matching occurrence and leaves the delegate
            // unchanged if the handler was never added.
            dicEvent[id] = (ProtocalHander)Delegate.Remove(dicEvent[id], handler);

            // When the last handler goes, Delegate.Remove yields null and the id leaves the table.
            // Later messages with this id are then not parsed at all.
            if (dicEvent[id] == null || dicEvent[id].GetInvocationList().Length == 0) {
                dicEvent.Remove(id);
            }
        }
    }

    /// <summary>
    /// 执行注册的事件
    /// </summary>
    /// <param name="id"></param>
    /// <param name="proto"></param>
    private static void CallHandler(ushort id, object proto) {
        // This is reached only after ContainsProto, so the key is present. The entry can still be
        // null if null was registered, and then the id is only logged.
        if (dicEvent[id] != null)
        {
            dicEvent[id](proto);
        }
        else
        {
            Debug.Log("event null id:"+id);
        }
    }

    /// <summary>
    /// 检查一个协议是否包含在字典里
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    private static bool ContainsProto(ushort id) {
        // This is also true for ids registered with a null handler, so their messages are still
        // parsed.
        return dicEvent.ContainsKey(id);
    }

    /// <summary>
    /// 解析一个通用协议
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="bb"></param>
    /// <returns></returns>
    private static T ParseProtocal<T>(ByteBuffer bb) where T : MPtBase, new() {
        // A new T is created for every message and fills itself from bb through Parse. The new()
        // constraint is what allows the parameterless construction.
        T pt = new T();
        pt.Parse(bb);
        return pt;
    }
    
    /// <summary>
    /// 解析指定的协议，然后返回
    /// </summary>
    /// <param name="protoId"></param>
    /// <param name="bb"></param>
    /// <returns></returns>
    private static object ParseProtocal(ushort protoId, ByteBuffer bb) {
        // The result is what HandleProtocol passes to handlers. A null result means no registered
        // handler runs.
        object returnValue = null;

        switch (protoId) {
            // These five ids are parsed through StaticParse and handed directly to MMonsterManager
            // or MPlayerManager. returnValue stays null, so their registered handlers are never
            // invoked. HandleProtocol still needs some registration for the id, or this case is
            // never reached.
            case ProtoID.MSG_MONSTER_SHOOT:
                MPtMonsterShoot.StaticParse(bb);
                MMonsterManager.instance.SyncShoot();
                break;
            case ProtoID.MSG_SYNC_POSITION:
                MPtPlayerSyncPosition.StaticParse(bb);
                MPlayerManager.instance.SyncPosition();
                break;
            case ProtoID.MSG_SYNC_MONSTER_POSITION:
                MPtMonsterSyncPosition.StaticParse(bb);
                MMonsterManager.instance.SyncPosition();
                break;
            case ProtoID.MSG_SYNC_PLAYER_SHOOT:
                MPtSyncPlayerShoot.StaticParse(bb);
                MPlayerManager.instance.SyncShoot();
                break;
            case ProtoID.MSG_MONSTER_INFO:
                MPtMonsterInfos.StaticParse(bb);
                MMonsterManager.instance.InitMonster();
                break;
            case ProtoID.MSG_INIT_PLAYER:
                // Typed ids return a freshly parsed object, which handlers receive as object and
                // cast back. MProgressSystem does this with MPtBossProgress for MSG_BOSS_PROGRESS.
                returnValue = ParseProtocal<MPtPlayerInit>(bb);
                break;
            case ProtoID.MSG_SHOOT:
                returnValue = ParseProtocal<MPtPlayerShot>(bb);
                break;
            case ProtoID.MSG_CHANGE_DUNGEON:
                returnValue = ParseProtocal<MPtPlayerChangeDungeon>(bb);
                break;
            case ProtoID.MSG_MONSTER_TARGET_DISTANCE:
                returnValue = ParseProtocal<MPtMonsterTargetDistance>(bb);
                break;
            case ProtoID.MSG_DELETE_PLAYER:
                returnValue = ParseProtocal<MPtDeletePlayer>(bb);
                break;
            case ProtoID.MSG_MONSTER_DEAD:
                returnValue = ParseProtocal<MPtMonsterDead>(bb);
                break;
            case ProtoID.MSG_MONSTER_KILLED:
                returnValue = ParseProtocal<MPtMonsterKilled>(bb);
                break;
            case ProtoID.MSG_PLAYER_INFO:
                returnValue = ParseProtocal<MPtPlayerInfos>(bb);
                break;
            case ProtoID.MSG_LOGIN:
                returnValue = ParseProtocal<MPtLogin>(bb);
                break;
            case ProtoID.MSG_BOSS_PROGRESS:
                returnValue = ParseProtocal<MPtBossProgress>(bb);
                break;
            case ProtoID.MSG_EXP_CHANGE:
                returnValue = ParseProtocal<MptExpChange>(bb);
                break;
            case ProtoID.MSG_CREATE_RECORD:
                returnValue = ParseProtocal<MPtCreateRecord>(bb);
                break;
            case ProtoID.MSG_RECORD:
                returnValue = ParseProtocal<MPtRecord>(bb);
                break;
            case ProtoID.MSG_ATTR_UPDATE:
                returnValue = ParseProtocal<MPtAttrUpdate>(bb);
                break;
            case ProtoID.MSG_PLAYER_DEAD:
                returnValue = ParseProtocal<MPtPlayerDead>(bb);
                break;
            case ProtoID.MSG_PICK:
                returnValue = ParseProtocal<MPtPick>(bb);
                break;
            case ProtoID.MSG_BAG_INIT:
                returnValue = ParseProtocal<MPtBagInit>(bb);
                break;
            case ProtoID.MSG_BAG_UPDATE:
                returnValue = ParseProtocal<MPtBagUpdate>(bb);
                break;
            case ProtoID.MSG_DROP_UPDATE:
                returnValue = ParseProtocal<MPtDropUpdate>(bb);
                break;
            case ProtoID.MSG_BAG_DELETE:
                returnValue = ParseProtocal<MPtBagDelete>(bb);
                break;
            case ProtoID.MSG_DELETE_MONSTER:
                returnValue = ParseProtocal<MPtDeleteMonster>(bb);
                break;
            case ProtoID.MSG_USE_POTION:
                returnValue = ParseProtocal<MPtUsePotion>(bb);
                break;
            case ProtoID.MSG_EQUIP_UPDATE:
                returnValue = ParseProtocal<MPtEquipUpdate>(bb);
                break;
            case ProtoID.MSG_POTION_UPDATE:
                returnValue = ParseProtocal<MPtPotionUpdate>(bb);
                break;
            case ProtoID.MSG_HP_CHANGE:
                returnValue = ParseProtocal<MPtHpChange>(bb);
                break;
            case ProtoID.MSG_TRANSPORT:
                returnValue = ParseProtocal<MPtTransport>(bb);
                break;
            case ProtoID.MSG_PLAYER_INFO_UPDATE:
                returnValue = ParseProtocal<MPtPlayerInfoUpdate>(bb);
                break;
            case ProtoID.MSG_BUFF_UPDATE:
                returnValue = ParseProtocal<MPtBuffUpdate>(bb);
                break;
            case ProtoID.MSG_SKILL_BEGIN:
                returnValue = ParseProtocal<MPtSkillBegin>(bb);
                break;
             case ProtoID.MSG_SKILL_CHARGE_BEGIN:
                returnValue = ParseProtocal<MPtSkillChargeBegin>(bb);
                break;
            case ProtoID.MSG_SUMMON_TO_DUNGEON:
                returnValue = ParseProtocal<MPtSummonToDungeon>(bb);
                break;
            case ProtoID.MSG_IS_CIRCLE_TRIGGERRED:
                returnValue = ParseProtocal<MPtIsCircleTriggered>(bb);
                break;
            case ProtoID.MSG_MAGIC_CIRCLE_TRIGGER:
                returnValue = ParseProtocal<MPtMagicCircleTrigger>(bb);
                break;
            case ProtoID.MSG_BOSS_SKILL_EVERY_PLAYER_POSITION:
                returnValue = ParseProtocal<MPtBossSkillEveryPlayerPosition>(bb);
                break;
            case ProtoID.MSG_BOSS_SKILL_EVERY_PLAYER_KEY:
                returnValue = ParseProtocal<MPtMonsterEveryoneKey>(bb);
                break;
            case ProtoID.MSG_MONSTER_ANIMATION:
                returnValue = ParseProtocal<MPtMonsterAnimation>(bb);
                break;
            case ProtoID.MSG_MONSTER_ANIMATION_RUN:
                returnValue = ParseProtocal<MPtMonsterAnimationRun>(bb);
                break;
            case ProtoID.MSG_MONSTER_SKILL_INVINCIBLE:
                returnValue = ParseProtocal<MPtMonsterSkillInvincible>(bb);
                break;
            case ProtoID.MSG_DUNGEON_INFO:
                returnValue = ParseProtocal<MPtDungeonInfo>(bb);
                break;
            case ProtoID.MSG_MONSTER_BUFF:
                returnValue = ParseProtocal<MPtMonsterBuff>(bb);
                break;
            case ProtoID.MSG_ITEM_ALL:
                returnValue = ParseProtocal<MPtItemAll>(bb);
                break;
            case ProtoID.MSG_ITEM_ENHANCE:
                returnValue = ParseProtocal<MPtItemEnhance>(bb);
                break;
            case ProtoID.MSG_ITEM_EVOLVE:
                returnValue = ParseProtocal<MPtItemEvolve>(bb);
                break;
            case ProtoID.MSG_ITEM_NEW:
                returnValue = ParseProtocal<MPtItemNew>(bb);
                break;
            case ProtoID.MSG_ITEM_DELETE:
                returnValue = ParseProtocal<MPtItemDelete>(bb);
                break;
            case ProtoID.MSG_ITEM_STORAGE:
                returnValue = ParseProtocal<MPtItemStorage>(bb);
                break;
            case ProtoID.MSG_ITEM_UNSTORAGE:
                returnValue = ParseProtocal<MPtItemUnstorage>(bb);
                break;
            case ProtoID.MSG_ENERGY_RECOVER_ALL:
                returnValue = ParseProtocal<MPtEnergyRecoverAll>(bb);
                break;
            case ProtoID.MSG_ENERGY_RECOVER_NEW:
                returnValue = ParseProtocal<MPtEnergyRecoverNew>(bb);
                break;
            case ProtoID.MSG_ENERGY_RECOVER_FINISH:
                returnValue = ParseProtocal<MPtEnergyRecoverFinish>(bb);
                break;
            case ProtoID.MSG_OTHER_RECORD_ITEM:
                returnValue = ParseProtocal<MPtOtherRecordItem>(bb);
                break;
            case ProtoID.MSG_CURRENCY_INIT:
                returnValue = ParseProtocal<MPtCurrencyInit>(bb);
                break;
            case ProtoID.MSG_CURRENCY_GOLD_UPDATE:
                returnValue = ParseProtocal<MptCurrencyGoldUpdate>(bb);
                break;
            case ProtoID.MSG_DUNGEON_STATISTIC:
                returnValue = ParseProtocal<MPtDungeonStatistic>(bb);
                break;
            // These ids pass the ByteBuffer itself, unread, so their handlers must read the fields
            // from bb.
            case ProtoID.MSG_ROLE_FALL_DMG:
                returnValue = bb;
                break;
            case ProtoID.MSG_FALL_SOUND_DEMAGE:
                returnValue = bb;
                break;
            case ProtoID.MSG_WEAPON_ENERGY_CHARGE:
                returnValue = ParseProtocal<MPtEnergyCharge>(bb);
                break;
            case ProtoID.MSG_WEAPON_DEFAULT:
                returnValue = ParseProtocal<MPtDefaultWeapon>(bb);
                break;
            case ProtoID.MSG_WEAPON_MAIN_RESET:
                returnValue = ParseProtocal<MPtMianWeaponReset>(bb);
                break;
            case ProtoID.MSG_ACTIVE_MAGICAL_CIRCLE:
                returnValue = ParseProtocal<MPtActiveMagicalCircle>(bb);
                break;
            case ProtoID.MSG_DUNGEON_LEVEL:
                returnValue = ParseProtocal<MPtDungeonLevel>(bb);
                break;
            case ProtoID.MSG_DUNGEON_SINGLE:
                returnValue = ParseProtocal<MPtSingleDungeon>(bb);
                break;
            case ProtoID.MSG_CURRENT_COSTUME_UPDATE:
                returnValue = ParseProtocal<MPtPlayerCostume>(bb);
                break;
            case ProtoID.MSG_BLACK_MARKET_DRAW:
                returnValue = ParseProtocal<MPtBlackMarketDraw>(bb);
                break;
            case ProtoID.MSG_MATCH_ROOM_PLAYER_INFO:
                returnValue = ParseProtocal<MPtMatchRoomPlayerInfos>(bb);
                break;
            case ProtoID.MSG_MATCH_ROOM_REMOVE_PLAYER:
                returnValue = ParseProtocal<MPtMatchRoomRemovePlayer>(bb);
                break;
            case ProtoID.MSG_MATCH_START:
                returnValue = ParseProtocal<MPtMatchStart>(bb);
                break;
            case ProtoID.MSG_TASK_INIT:
                returnValue = ParseProtocal<MPtTaskInit>(bb);
                break;
            case ProtoID.MSG_TASK_FINISH:
                returnValue = ParseProtocal<MPtTaskFinish>(bb);
                break;
            case ProtoID.MSG_RANK_GET:
                returnValue = ParseProtocal<MPtRankGet>(bb);
                break;
            case ProtoID.MSG_RANK_DOUBLE_GET:
                returnValue = ParseProtocal<MPtRankDoubleGet>(bb);
                break;
            case ProtoID.MSG_TIME:
                returnValue = ParseProtocal<MPtTime>(bb);
                break;
            case ProtoID.MSG_ROLE_UNLOCK:
                returnValue = ParseProtocal<MPtRoleUnlock>(bb);
                break;
            case ProtoID.MSG_ERROR:
                returnValue = ParseProtocal<MPtError>(bb);
                break;
            case ProtoID.MSG_PING:
                returnValue = ParseProtocal<MPtPing>(bb);
                break;
            case ProtoID.MSG_CHAT_RECEIVE:
                returnValue = ParseProtocal<MPtChatReceive>(bb);
                break;
            // As with the fall ids, the raw buffer goes to the handler to read.
            case ProtoID.MSG_DUNGEON_CONTROL:
                returnValue = bb;
                break;
            case ProtoID.MSG_MATCH_SUCCEED:
                returnValue = ParseProtocal<MPtMatchSuccess>(bb);
                break;
            case ProtoID.MSG_MATCH_READY:
                returnValue = ParseProtocal<MPtMatchReady>(bb);
                break;
            case ProtoID.MSG_MATCH_CANCEL:
                returnValue = ParseProtocal<MPtMatchCancel>(bb);
                break;
            case ProtoID.MSG_MATCH_FRIEND_ASK_DISAGREE:
                returnValue = ParseProtocal<MPtMatchFriendAskDisagree>(bb);
                break;
            case ProtoID.MSG_MATCH_ERROR:
                returnValue = ParseProtocal<MPtMatchError>(bb);
                break;
            case ProtoID.MSG_FRIENDS_INIT:
                returnValue = ParseProtocal<MPtFriendsInit>(bb);
                break;
            case ProtoID.MSG_FRIENDS_UPDATE:
                returnValue = ParseProtocal<MPtFriendsUpdate>(bb);
                break;
            case ProtoID.MSG_MATCH_FRIEND_ASK:
                returnValue = ParseProtocal<MPtMatchFriendAsk>(bb);
                break;
            case ProtoID.MSG_FRIEND_DELETE:
                returnValue = ParseProtocal<MPtFriendDelete>(bb);
                break;
            case ProtoID.MSG_FRIEND_SEARCH:
                returnValue = ParseProtocal<MPtFriendSearch>(bb);
                break;
            case ProtoID.MSG_DROP_GOLD:
                returnValue = ParseProtocal<MPtDropGold>(bb);
                break;
            case ProtoID.MSG_DROP_COLA:
                returnValue = ParseProtocal<MPtDropCola>(bb);
                break;
            case ProtoID.MSG_RANK_BEST_LEVEL:
                returnValue = ParseProtocal<MPtRankBestLevel>(bb);
                break;
            // An id without a case returns null, so its message is dropped even when a handler is
            // registered. A new message type needs a case here as well as a Register call.
            default:
                break;
        }
        return returnValue;
    }

    /// <summary>
    /// 处理一条协议，根据传入的协议id 和 bytebuffer 逐个返回协议类对象.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="bb"></param>
    public static void HandleProtocol(ushort id, ByteBuffer bb) {
        // 转换为应用层的协议Id
        ushort protoId = id;

        // 检查是否有监听的事件
        if (ContainsProto(protoId)) {
            // 得到解析后的协议类对象
            object proto = ParseProtocal(protoId, bb);

            // 执行对应的监听方法
            if (proto != null) {
                // The incoming id is used unchanged as the table key. For example, a registered
                // MSG_BOSS_PROGRESS is parsed into MPtBossProgress, and every handler chained for
                // it runs with that object. An unregistered id returns before bb is read. A
                // direct-dispatch id ends after its manager call, because proto is null.
                CallHandler(protoId, proto);
            }
        }
    }


    /// <summary>
    /// 发送一个没有任何参数的协议
    /// </summary>
    /// <param name="protoId"></param>
    public static void Send(ushort protoId) {
        // Reuses the shared builder instead of allocating one. SimpleClear runs before MTcpManager
        // sends it, because this overload adds no fields of its own.
        FlatBufferBuilder fbb = SendByteBuffer;
        fbb.SimpleClear();
        MTcpManager.instance.Send(protoId, fbb);
    }
}
