using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Maps message ids to handler delegates and turns received buffers into message objects for them.
/// </summary>
public class MProtocolManager {
    /// <summary>
    /// Holds one multicast delegate per id. Registering an id that is already present chains
    /// another handler onto it instead of replacing it.
    /// </summary>
    private static Dictionary<ushort, ProtocalHander> dicEvent = new Dictionary<ushort, ProtocalHander>();
    /// <summary>
    /// Every send reuses this one builder, so each message must be sent before the next one is
    /// built.
    /// </summary>
    public static FlatBufferBuilder SendByteBuffer = new FlatBufferBuilder(1024);

    private static MPtMonsterShoot ptMonsterShoot = new MPtMonsterShoot();
    private static MPtPlayerSyncPosition ptPlayerSyncPosition = new MPtPlayerSyncPosition();
    private static MPtMonsterSyncPosition ptMonsterSyncPosition = new MPtMonsterSyncPosition();
    private static MPtSyncPlayerShoot ptSyncPlayerShoot = new MPtSyncPlayerShoot();
    private static MPtMonsterInfos ptMonsterInfos = new MPtMonsterInfos();

    public const int MessageIDSize = 6;

    /// <summary>
    /// A value of 40 divided by this gives 2.5.
    /// </summary>
    public const float shortToFloatDivider = 16f;

    /// <summary>
    /// 添加事件监听
    /// </summary>
    /// <param name="id"></param>
    /// <param name="handler"></param>
    public static void Register(ushort id, ProtocalHander handler) {
        // Delegate.Combine appends, so the same handler registered twice is called twice for each
        // message.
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
            // Delegate.Remove drops the last matching occurrence. When no handler is left the
            // result is null and the id is removed, so later messages with that id are no longer
            // parsed.
            dicEvent[id] = (ProtocalHander)Delegate.Remove(dicEvent[id], handler);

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
        // This is reached only after ContainsProto has found the id, so the indexer does not miss.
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
        return dicEvent.ContainsKey(id);
    }

    /// <summary>
    /// 解析一个通用协议
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="bb"></param>
    /// <returns></returns>
    private static T ParseProtocal<T>(ByteBuffer bb) where T : MPtBase, new() {
        // Each message gets a fresh object, so a handler may keep it after the call returns.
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
        object returnValue = null;

        // The first five cases parse into static state and call a manager directly. They leave
        // returnValue null, so no registered handler runs for them. Most other cases return a new
        // message object. A few return the unread ByteBuffer, and their handler parses it itself.
        switch (protoId) {
            case MProtocol.MPtMonsterShootID:
                MPtMonsterShoot.StaticParse(bb);
                MMonsterManager.instance.SyncShoot();
                break;
            case MProtocol.MPtPlayerSyncPosition:
                MPtPlayerSyncPosition.StaticParse(bb);
                MPlayerManager.instance.SyncPosition();
                break;
            case MProtocol.MPtMonsterSyncPositionID:
                MPtMonsterSyncPosition.StaticParse(bb);
                MMonsterManager.instance.SyncPosition();
                break;
            case MProtocol.MPtSyncPlayerShootID:
                MPtSyncPlayerShoot.StaticParse(bb);
                MPlayerManager.instance.SyncShoot();
                break;
            case MProtocol.MPtMonsterInfosID:
                MPtMonsterInfos.StaticParse(bb);
                MMonsterManager.instance.InitMonster();
                break;
            case MProtocol.MPtPlayerInit:
                returnValue = ParseProtocal<MPtPlayerInit>(bb);
                break;
            case MProtocol.MPtPlayerShotID:
                returnValue = ParseProtocal<MPtPlayerShot>(bb);
                break;
            case MProtocol.MPtPlayerChangeDungeonID:
                returnValue = ParseProtocal<MPtPlayerChangeDungeon>(bb);
                break;
            case MProtocol.MPtMonsterTargetDistanceID:
                returnValue = ParseProtocal<MPtMonsterTargetDistance>(bb);
                break;
            case MProtocol.MPtDeletePlayerID:
                returnValue = ParseProtocal<MPtDeletePlayer>(bb);
                break;
            case MProtocol.MPtMonsterDeadID:
                returnValue = ParseProtocal<MPtMonsterDead>(bb);
                break;
            case MProtocol.MPtMonsterKilledID:
                returnValue = ParseProtocal<MPtMonsterKilled>(bb);
                break;
            case MProtocol.MPtPlayerInfosID:
                returnValue = ParseProtocal<MPtPlayerInfos>(bb);
                break;
            case MProtocol.MPtLoginID:
                returnValue = ParseProtocal<MPtLogin>(bb);
                break;
            case MProtocol.MPtBossProgressID:
                returnValue = ParseProtocal<MPtBossProgress>(bb);
                break;
            case MProtocol.MPtExpChangeID:
                returnValue = ParseProtocal<MptExpChange>(bb);
                break;
            case MProtocol.MPtCreateRecordID:
                returnValue = ParseProtocal<MPtCreateRecord>(bb);
                break;
            case MProtocol.MPtRecordID:
                returnValue = ParseProtocal<MPtRecord>(bb);
                break;
            case MProtocol.MPtAttrUpdateID:
                returnValue = ParseProtocal<MPtAttrUpdate>(bb);
                break;
            case MProtocol.MPtPlayerDead:
                returnValue = ParseProtocal<MPtPlayerDead>(bb);
                break;
            case MProtocol.MPtPick:
                returnValue = ParseProtocal<MPtPick>(bb);
                break;
            case MProtocol.MPtBagInit:
                returnValue = ParseProtocal<MPtBagInit>(bb);
                break;
            case MProtocol.MPtBagUpdate:
                returnValue = ParseProtocal<MPtBagUpdate>(bb);
                break;
            case MProtocol.MPtDropUpdate:
                returnValue = ParseProtocal<MPtDropUpdate>(bb);
                break;
            case MProtocol.MPtBagDelete:
                returnValue = ParseProtocal<MPtBagDelete>(bb);
                break;
            case MProtocol.MPtDeleteMonsterID:
                returnValue = ParseProtocal<MPtDeleteMonster>(bb);
                break;
            case MProtocol.MPtUsePotion:
                returnValue = ParseProtocal<MPtUsePotion>(bb);
                break;
            case MProtocol.MPtEquipUpdate:
                returnValue = ParseProtocal<MPtEquipUpdate>(bb);
                break;
            case MProtocol.MPtPotionUpdate:
                returnValue = ParseProtocal<MPtPotionUpdate>(bb);
                break;
            case MProtocol.MPtHpChangeID:
                returnValue = ParseProtocal<MPtHpChange>(bb);
                break;
            case MProtocol.MPtTransport:
                returnValue = ParseProtocal<MPtTransport>(bb);
                break;
            case MProtocol.MPtPlayerInfoUpdateID:
                returnValue = ParseProtocal<MPtPlayerInfoUpdate>(bb);
                break;
            case MProtocol.MPtBuffUpdateID:
                returnValue = ParseProtocal<MPtBuffUpdate>(bb);
                break;
            case MProtocol.MPtSkillBeginID:
                returnValue = ParseProtocal<MPtSkillBegin>(bb);
                break;
             case MProtocol.MPtSkillChargeBeginID:
                returnValue = ParseProtocal<MPtSkillChargeBegin>(bb);
                break;
            case MProtocol.MPtSummonToDungeonID:
                returnValue = ParseProtocal<MPtSummonToDungeon>(bb);
                break;
            case MProtocol.MPtIsCircleTriggered:
                returnValue = ParseProtocal<MPtIsCircleTriggered>(bb);
                break;
            case MProtocol.MPtMagicCircleTriggerID:
                returnValue = ParseProtocal<MPtMagicCircleTrigger>(bb);
                break;
            case MProtocol.MPtBossSkillEveryPlayerPositionID:
                returnValue = ParseProtocal<MPtBossSkillEveryPlayerPosition>(bb);
                break;
            case MProtocol.MPtMonsterEveryoneKeyID:
                returnValue = ParseProtocal<MPtMonsterEveryoneKey>(bb);
                break;
            case MProtocol.MPtMonsterAnimationID:
                returnValue = ParseProtocal<MPtMonsterAnimation>(bb);
                break;
            case MProtocol.MPtMonsterAnimationRunID:
                returnValue = ParseProtocal<MPtMonsterAnimationRun>(bb);
                break;
            case MProtocol.MPtMonsterSkillInvincibleID:
                returnValue = ParseProtocal<MPtMonsterSkillInvincible>(bb);
                break;
            case MProtocol.MPtDungeonInfo:
                returnValue = ParseProtocal<MPtDungeonInfo>(bb);
                break;
            case MProtocol.MPtMonsterBuffID:
                returnValue = ParseProtocal<MPtMonsterBuff>(bb);
                break;
            case MProtocol.MPtItemAll:
                returnValue = ParseProtocal<MPtItemAll>(bb);
                break;
            case MProtocol.MPtItemEnhance:
                returnValue = ParseProtocal<MPtItemEnhance>(bb);
                break;
            case MProtocol.MPtItemEvolve:
                returnValue = ParseProtocal<MPtItemEvolve>(bb);
                break;
            case MProtocol.MPtItemNew:
                returnValue = ParseProtocal<MPtItemNew>(bb);
                break;
            case MProtocol.MPtItemDelete:
                returnValue = ParseProtocal<MPtItemDelete>(bb);
                break;
            case MProtocol.MPtItemStorage:
                returnValue = ParseProtocal<MPtItemStorage>(bb);
                break;
            case MProtocol.MPtItemUnstorage:
                returnValue = ParseProtocal<MPtItemUnstorage>(bb);
                break;
            case MProtocol.MPtEnergyRecoverAll:
                returnValue = ParseProtocal<MPtEnergyRecoverAll>(bb);
                break;
            case MProtocol.MPtEnergyRecoverNew:
                returnValue = ParseProtocal<MPtEnergyRecoverNew>(bb);
                break;
            case MProtocol.MPtEnergyRecoverFinish:
                returnValue = ParseProtocal<MPtEnergyRecoverFinish>(bb);
                break;
            case MProtocol.MPtOtherRecordItem:
                returnValue = ParseProtocal<MPtOtherRecordItem>(bb);
                break;
            case MProtocol.MPtCurrencyInit:
                returnValue = ParseProtocal<MPtCurrencyInit>(bb);
                break;
            case MProtocol.MptCurrencyGoldUpdate:
                returnValue = ParseProtocal<MptCurrencyGoldUpdate>(bb);
                break;
            case MProtocol.MPtDungeonStatistic:
                returnValue = ParseProtocal<MPtDungeonStatistic>(bb);
                break;
            case MProtocol.MPtRoleFallDmg:
                // The handler receives the raw buffer and must read it on its own.
                returnValue = bb;
                break;
            case MProtocol.MPtFallSoundDemage:
                returnValue = bb;
                break;
            case MProtocol.MPtEnergyCharge:
                returnValue = ParseProtocal<MPtEnergyCharge>(bb);
                break;
            case MProtocol.MPtDefaultWeapon:
                returnValue = ParseProtocal<MPtDefaultWeapon>(bb);
                break;
            case MProtocol.MPtMianWeaponReset:
                returnValue = ParseProtocal<MPtMianWeaponReset>(bb);
                break;
            case MProtocol.MPtActiveMagicalCircle:
                returnValue = ParseProtocal<MPtActiveMagicalCircle>(bb);
                break;
            case MProtocol.MPtDungeonLevel:
                returnValue = ParseProtocal<MPtDungeonLevel>(bb);
                break;
            case MProtocol.MPtSingleDungeon:
                returnValue = ParseProtocal<MPtSingleDungeon>(bb);
                break;
            case MProtocol.MPtPlayerCostume:
                returnValue = ParseProtocal<MPtPlayerCostume>(bb);
                break;
            case MProtocol.MPtBlackMarketDraw:
                returnValue = ParseProtocal<MPtBlackMarketDraw>(bb);
                break;
            case MProtocol.MPtMatchRoomPlayerInfos:
                returnValue = ParseProtocal<MPtMatchRoomPlayerInfos>(bb);
                break;
            case MProtocol.MPtMatchRoomRemovePlayer:
                returnValue = ParseProtocal<MPtMatchRoomRemovePlayer>(bb);
                break;
            case MProtocol.MPtMatchStart:
                returnValue = ParseProtocal<MPtMatchStart>(bb);
                break;
            case MProtocol.MPtTaskInit:
                returnValue = ParseProtocal<MPtTaskInit>(bb);
                break;
            case MProtocol.MPtRankGet:
                returnValue = ParseProtocal<MPtRankGet>(bb);
                break;
            case MProtocol.MPtRankDoubleGet:
                returnValue = ParseProtocal<MPtRankDoubleGet>(bb);
                break;
            case MProtocol.MPtTime:
                returnValue = ParseProtocal<MPtTime>(bb);
                break;
            case MProtocol.MPtRoleUnlock:
                returnValue = ParseProtocal<MPtRoleUnlock>(bb);
                break;
            case MProtocol.MPtError:
                returnValue = ParseProtocal<MPtError>(bb);
                break;
            case MProtocol.MPtPing:
                returnValue = ParseProtocal<MPtPing>(bb);
                break;
            case MProtocol.MPtChatReceive:
                returnValue = ParseProtocal<MPtChatReceive>(bb);
                break;
            case MProtocol.MPtDungeonControl:
                returnValue = bb;
                break;
            case MProtocol.MPtMatchSuccess:
                returnValue = ParseProtocal<MPtMatchSuccess>(bb);
                break;
            case MProtocol.MPtMatchReady:
                returnValue = ParseProtocal<MPtMatchReady>(bb);
                break;
            case MProtocol.MPtFriendsInit:
                returnValue = ParseProtocal<MPtFriendsInit>(bb);
                break;
            case MProtocol.MPtFriendsUpdate:
                returnValue = ParseProtocal<MPtFriendsUpdate>(bb);
                break;
            case MProtocol.MPtMatchFriendAsk:
                returnValue = ParseProtocal<MPtMatchFriendAsk>(bb);
                break;
            case MProtocol.MPtFriendSearch:
                returnValue = ParseProtocal<MPtFriendSearch>(bb);
                break;
            case MProtocol.MPtDropGold:
                returnValue = ParseProtocal<MPtDropGold>(bb);
                break;
            case MProtocol.MPtDropCola:
                returnValue = ParseProtocal<MPtDropCola>(bb);
                break;
            case MProtocol.MPtRankBestLevel:
                returnValue = ParseProtocal<MPtRankBestLevel>(bb);
                break;
            // Unknown ids return null, so HandleProtocol does not call any handler for them.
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
                // Messages whose id has no listener are never parsed. That means the static-parse
                // cases only reach their manager calls while some handler is registered for that
                // id.
                CallHandler(protoId, proto);
            }
        }
    }


    /// <summary>
    /// 发送一个没有任何参数的协议
    /// </summary>
    /// <param name="protoId"></param>
    public static void Send(ushort protoId) {
        // SimpleClear resets the shared builder, so a message with no fields goes out with an
        // empty body.
        FlatBufferBuilder fbb = SendByteBuffer;
        fbb.SimpleClear();
        MTcpManager.instance.Send(protoId, fbb);
    }
}
