/*
 * Tracks the local player and a table of other players keyed by a ushort player key, and keeps
 * their scene objects in step with network messages. EnterDungeon and EnterMainDungeon register
 * handlers through RegisterMsg; those handlers create, reactivate, move, re-equip, hide or mark
 * dead the other players and raise team-UI events through EventManager. A teammate who leaves is
 * deactivated but kept in the table, so a later player-info message reactivates the same object
 * instead of creating a new one. LeaveDungeon destroys the other players and empties the table.
 */
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;

public class MPlayerManager : MMonoBehaviour
{
    /// <summary>
    /// Set in Start, so it is null until this component has started.
    /// </summary>
    public static MPlayerManager instance;
    public Player localPlayer;
    /// <summary>
    /// Holds only players other than the local one. Entries stay after DeletePlayer deactivates
    /// them, and are removed only by Clear or LeaveDungeon.
    /// </summary>
    Dictionary<ushort, Player> otherPlayers;
    public GameObject playerPrefab;

    public OtherPlayerIndicatorManager otherIndicatorManager;
    void Start()
    {
        instance = this;
        // The table is created here, so any handler or public method called before Start throws on
        // it.
        otherPlayers = new Dictionary<ushort, Player>();
    }

    public void Clear()
    {
        otherPlayers.Clear();
    }

    /// <summary>
    /// Any key not found among the other players is treated as the local player's death. A key that
    /// is present and equals the local key does nothing.
    /// </summary>
    public void OnPlayerDead(MPtPlayerDead p)
    {  
        if (otherPlayers.TryGetValue((ushort) p.playerKey, out _))
        {
            if (p.playerKey != localPlayer.key)
            {
                otherPlayers[(ushort) p.playerKey].Reset();
                otherPlayers[(ushort) p.playerKey].playerDead.gameObject.SetActive(true);
                otherPlayers[(ushort) p.playerKey].SetPlayerColliderState(false);
                otherPlayers[(ushort) p.playerKey].hpBar.SetActive(false);
                // A teammate's death stops the dungeon timer if one exists.
                if (DungeonTimer.instance != null)
                {
                    DungeonTimer.instance.StopTimer();
                }
                    
                // TeamUIInfoUpdate takes (null, maxHp, hp, null), as in SyncPosition, so this
                // sends max 1 and hp 0.
                EventManager.CallEvent(EventID.TeamUIInfoUpdate, null, 1, (ushort)0, null);
                DataMgr.dungeonData.SetOtherPlayerDead(true);
            }
        }
        else
        {
            // Setting hpPercent to 1 resets the low-health animator while the death screen shows.
            localPlayer.hpLowAnimator.SetFloat("hpPercent", 1);
            localPlayer.playerDead.gameObject.SetActive(true);
            localPlayer.monsterDetection.StopSendMonsterDistance();
            localPlayer.SetPlayerCtrlState(false);
            localPlayer.HideUI();
            localPlayer.SetPlayerColliderState(false);
            EventManager.CallEvent(EventID.LocalSkillButtonDisable);
            DataMgr.dungeonData.SetLocalPlayerDead(true);
            // The continue-or-exit dialog is skipped in the undead boss dungeon. ExitGame is
            // passed as the last callback.
            if (MSceneManager.instance.isInUndeadBossDungeon == false)
            {
                string title = string.Format("<color=#FFC300>{0}</color>", "是否继续？");
                string content = string.Format("<color=#FFC300>{0}</color>", "若是，队友到达Boss房间您可半血复活");
                UIMixedManager.OpenUIWindow<ConfirmWindow>(null, CONFORM_WINDOW_TYPE.OK_CANCEL, title, content, null, new System.Action(ExitGame));
            }
        }
    }

    void HandlePlayerInfos(System.Object proto)
    {
        var t = proto as MPtPlayerInfos;
        var length = t.arrayAttr.Length;
        MPsPlayerInfo p;
        for (int i = 0; i < length; i++)
        {
            p = t.arrayAttr[i];
            // There are three cases. An unknown key other than the local key creates a new player
            // from the prefab. A known but inactive player is reactivated and re-initialised. A
            // known active player, or the local key, is left as it is.
            if (p.key != localPlayer.key && !otherPlayers.ContainsKey(p.key))
            {
                var otherPlayer = Instantiate(playerPrefab, p.pos, Quaternion.identity).GetComponent<Player>();
                otherPlayer.InitOther(p.key, p.pos, p.hp, p.hpMax, p.roleId, p.name,p.weaponId,  p.skillId,   p.skillStar, p.skillId1,
                    p.skillStar1, p.skillId2, p.skillStar2, p.dungeonKey,p.costumeIDList);
                otherPlayers.Add(p.key, otherPlayer);
                otherIndicatorManager.OnInitOtherPlayer(p.key, p.pos);
                EventManager.CallEvent(EventID.TeamUIShow,p.roleId,p.lv,p.name,p.hpMax,p.hp);
                EventManager.CallEvent(EventID.SetRankingButton, true);
            }
            else
            {
                if (otherPlayers.TryGetValue(p.key, out Player player))
                {
                    // Objects hidden by DeletePlayer come back here, placed at the sent position
                    // before InitOther runs.
                    if (player.gameObject.activeInHierarchy == false)
                    {
                        player.gameObject.SetActive(true);
                        player.transform.position = p.pos;
                        player.InitOther(p.key, p.pos, p.hp, p.hpMax, p.roleId, p.name,p.weaponId,  p.skillId,   p.skillStar, p.skillId1,
                            p.skillStar1, p.skillId2, p.skillStar2, p.dungeonKey,p.costumeIDList);
                        otherIndicatorManager.OnInitOtherPlayer(p.key, p.pos);
                        EventManager.CallEvent(EventID.TeamUIShow,p.roleId,p.lv,p.name,p.hpMax,p.hp);
                    }
                }
            }
        }
    }

    void UpdateOtherPlayerCostume(System.Object proto)
    {
        var t = proto as MPtPlayerCostume;
        if (otherPlayers.TryGetValue(t.key, out Player player))
        {
            player.OnCostumeUpdate(t);
        }
    }

    /// <summary>
    /// The costume may belong to the local player or to a teammate. The local key is checked first,
    /// and keys that are unknown are dropped.
    /// </summary>
    void UpdatePlayersCostume(System.Object proto)
    {
        var t = proto as MPtPlayerCostume;
        if (t.key == localPlayer.key)
        {
            localPlayer.OnCostumeUpdate(t);
        }else if (otherPlayers.TryGetValue(t.key, out Player player))
        {
            player.OnCostumeUpdate(t);
        }
    }
    
    /// <summary>
    /// Returns the live table, not a copy, so callers' changes affect this manager.
    /// </summary>
    public Dictionary<ushort, Player> GetDicOtherPlayer()
    {
        return otherPlayers;
    }

    /// <summary>
    /// Reads the static MPtPlayerSyncPosition.count and arrayAttr rather than fields of the passed
    /// message, so it behaves the same as the public overload below.
    /// </summary>
    void SyncPosition(System.Object proto)
    {
        var t = proto as MPtPlayerSyncPosition;
        var length = MPtPlayerSyncPosition.count;
        MPsPlayerAttr player;
        // For a teammate this updates hp, position, the indicator and the team UI. For the local
        // key only hp is applied.
        for (int i = 0; i < length; i++)
        {
            player = MPtPlayerSyncPosition.arrayAttr[i];
            if (otherPlayers.TryGetValue(player.key, out Player value))
            {
                if (value != null)
                {
                    value.SetNewHp(player.hp);
                    value.GoToPosition(player.position);
                    otherIndicatorManager.OnPosChanged(player.key, player.position);
                    EventManager.CallEvent(EventID.TeamUIInfoUpdate, null, value.maxHp, player.hp, null);
                }
            }else if (player.key == localPlayer.key)
            {
                localPlayer.SetNewHp(player.hp);
            }
        }
    }

    public void SyncPosition()
    {
        var length = MPtPlayerSyncPosition.count;
        MPsPlayerAttr player;
        for (int i = 0; i < length; i++)
        {
            player = MPtPlayerSyncPosition.arrayAttr[i];
            if (otherPlayers.TryGetValue(player.key, out Player value))
            {
                if (value != null)
                {
                    value.SetNewHp(player.hp);
                    value.GoToPosition(player.position);
                    otherIndicatorManager.OnPosChanged(player.key, player.position);
                    EventManager.CallEvent(EventID.TeamUIInfoUpdate, null, value.maxHp, player.hp, null);
                }
            }else if (player.key == localPlayer.key)
            {
                localPlayer.SetNewHp(player.hp);
            }
        }
    }

    void SyncBulletPosition(System.Object proto)
    {
    }

    /// <summary>
    /// Reads the shooter key and direction from static fields of MPtSyncPlayerShoot. Unknown or
    /// local keys are ignored.
    /// </summary>
    public void SyncShoot()
    {
        if (otherPlayers.TryGetValue(MPtSyncPlayerShoot.playerKey, out Player value))
        {
            value.ShootBulletToDirection(MPtSyncPlayerShoot.bulletDirection);
        }
    }
    void OnPlayerSkillBegin(System.Object proto)
    {
        var t = proto as MPtSkillBegin;
        if (otherPlayers.TryGetValue((ushort) t.playerKey, out Player player))
        {
            // Fires only the first slot whose skillId matches, with the sent direction and charge
            // level 0. Empty slots are skipped, and if no slot matches nothing happens.
            for (int i = 0; i < player.skillBase.Length; i++)
            {
                if (player.skillBase[i] != null && player.skillBase[i].skillId == t.skillId)
                {
                    player.OnReleaseSkillJoystick(null, new Vector2(t.x, t.y), i, 0.0f);
                    break;
                }
            }
        }
    }
    
    void OnPlayerSkillChargeBegin(System.Object proto)
    {
        var t = proto as MPtSkillChargeBegin;
        if (otherPlayers.TryGetValue((ushort) t.playerKey, out Player player))
        {
            for (int i = 0; i < player.skillBase.Length; i++)
            {
                if (player.skillBase[i] != null && player.skillBase[i].skillId == t.skillId)
                {
                    // Same slot search as OnPlayerSkillBegin, but passes the sent charge level.
                    player.OnReleaseSkillJoystick(null, new Vector2(t.x, t.y), i, t.level);
                    break;
                }
            }
        }
    }

    void DeletePlayer(System.Object proto)
    {
        var t = proto as MPtDeletePlayer;
        if (otherPlayers.TryGetValue(t.key, out Player player))
        {
            if (t.key != MPlayerManager.instance.localPlayer.key)
            {
                // Deactivated rather than destroyed, so IsSingle still counts this player and
                // HandlePlayerInfos can bring it back.
                player.gameObject.SetActive(false);
                UIMixedManager.OpenUIWindow<MessageWindow>(null, "队友离开");
                EventManager.CallEvent(EventID.TeamUIHide);
            }
        }
    }

    public bool TryGetPlayer(ushort playerKey, out Player player)
    {
        // The local player is checked first, so its key never reaches the table lookup.
        if (localPlayer.key == playerKey)
        {
            player = localPlayer;
            return true;
        }
        else
        {
            return otherPlayers.TryGetValue(playerKey, out player);
        }
    }

    public Player GetFirstOtherPlayer()
    {
        Player player = null;
        if (otherPlayers.Count >= 1)
        {
            // This is the first key in the dictionary's enumeration order. A key of 0 yields null,
            // as does an empty table.
            var playerKey = otherPlayers.Keys.ToList().First();
            if (playerKey != 0)
            {
                otherPlayers.TryGetValue(playerKey, out player);
            }
        }

        return player;
    }

    public void LeaveDungeon()
    {
        instance.localPlayer.playerDead.gameObject.SetActive(false);
        RemoveAllMsg();

        // 清空角色
        foreach (var key in otherPlayers)
        {
            // Unity objects compare as false once destroyed, so entries already gone are skipped,
            // along with their indicators.
            if (key.Value)
            {
                Destroy(key.Value.gameObject);
                otherIndicatorManager.OnDead(key.Key);
            }
        }

        otherPlayers.Clear();
    }

    public void EnterMainDungeon()
    {
        // Only costume updates are registered outside a dungeon.
        RegisterMsg(ProtoID.MSG_CURRENT_COSTUME_UPDATE, UpdatePlayersCostume);
    }
    
    public void EnterDungeon()
    {
        // Each handler receives the message object and casts it to its own protocol type.
        RegisterMsg(ProtoID.MSG_PLAYER_INFO, HandlePlayerInfos);
        RegisterMsg(ProtoID.MSG_SYNC_POSITION, SyncPosition);
        RegisterMsg(ProtoID.MSG_DELETE_PLAYER, DeletePlayer);
        RegisterMsg(ProtoID.MSG_SYNC_PLAYER_SHOOT, SyncBulletPosition);
        RegisterMsg(ProtoID.MSG_PLAYER_INFO_UPDATE, OnPlayerInfoUpdate);
        RegisterMsg(ProtoID.MSG_BUFF_UPDATE, OnBuffUpdate);
        RegisterMsg(ProtoID.MSG_SKILL_BEGIN, OnPlayerSkillBegin);
        RegisterMsg(ProtoID.MSG_SKILL_CHARGE_BEGIN, OnPlayerSkillChargeBegin);
        RegisterMsg(ProtoID.MSG_CURRENT_COSTUME_UPDATE, UpdatePlayersCostume);
    }

    void OnBuffUpdate(System.Object proto)
    {
        var msg = proto as MPtBuffUpdate;
        // Buffs on the local player update only that player. Buffs on a teammate also send the
        // buff id to the team UI.
        if (localPlayer.key == msg.key)
        {
            localPlayer.OnBuffUpdate(msg);
        }
        else if (otherPlayers.ContainsKey((ushort)msg.key))
        {
            otherPlayers[(ushort)msg.key].OnBuffUpdate(msg);
            EventManager.CallEvent(EventID.TeamUIInfoUpdate, null, null, null, msg.buff.buffId);
        }
    }

    void OnPlayerInfoUpdate(System.Object proto)
    {
        var msg = proto as MPtPlayerInfoUpdate;
        if (otherPlayers.ContainsKey((ushort)msg.key))
        {
            // Weapon changes replace the weapon. Exclusive, Exclusive1 and Exclusive2 map to skill
            // slots 0, 1 and 2 with the sent star. Other equip types are ignored.
            switch ((EquipType) msg.equipType)
            {
                case EquipType.Weapon:
                    otherPlayers[(ushort) msg.key].SetWeapon(msg.cfgId);
                    break;
                case EquipType.Exclusive:
                    otherPlayers[(ushort) msg.key].SetSkill(msg.cfgId, 0, 0, msg.star);
                    break;
                case EquipType.Exclusive1:
                    otherPlayers[(ushort) msg.key].SetSkill(msg.cfgId, 1, 0, msg.star);
                    break;
                case EquipType.Exclusive2:
                    otherPlayers[(ushort) msg.key].SetSkill(msg.cfgId, 2, 0, msg.star);
                    break;
            }
        }
    }

    public bool IsSingle()
    {
        // Returns false whenever the table holds any entry, including teammates deactivated by
        // DeletePlayer.
        return otherPlayers.Count > 0 ? false : true;
    }
    void ExitGame()
    {
        // Calls EnterDungeon(1), despawns every object in the "gold" pool, then raises
        // LeaveDungeon for other listeners.
        MSceneManager.instance.EnterDungeon(1);
        PoolManager.Pools["gold"].DespawnAll();
        EventManager.CallEvent(EventID.LeaveDungeon);
    }
}
