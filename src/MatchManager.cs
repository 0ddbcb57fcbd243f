/*
 * Runs the client side of matchmaking. Start stores the singleton and links server messages and
 * local events to handlers. Starting a random, friend or friend-ranked match sets playerCount to
 * 1, shows the matching UI and sends the request. Room-info messages add other players by key and
 * raise the team count, and removal messages drop them. When the server names the dungeon, the
 * roster is cleared and the dungeon is entered. Friend invitations open TeamRequestWindow, and
 * MatchInfoUpdate opens the countdown window using countTime and match_key.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class MatchManager : MMonoBehaviour
{
    public static MatchManager instance;
    public GameObject playerPrefab;
    public Player localPlayer;

    /// <summary>
    /// 自动匹配中
    /// </summary>
    public bool isMatching;

    /// <summary>
    /// 好友匹配中
    /// </summary>
    public bool isFriendMatching;

    /// <summary>
    /// 倒计时
    /// </summary>
    public int countTime;

    /// <summary>
    /// 匹配准备key
    /// </summary>
    public int match_key;

    /// <summary>
    /// Keyed by player key. Values may be null, since OnPlayerInfo records keys without Player
    /// objects.
    /// </summary>
    Dictionary<ushort, Player> otherPlayers;
    ushort matchingDungeonLevel;

    /// <summary>
    /// Counts the local player, so it starts at 1; two new keys in a room-info message raise it to
    /// 3.
    /// </summary>
    int playerCount = 1;
    Vector3 firstPosition = new Vector3(-2f, 0f, 0f);

    void Start()
    {
        instance = this;
        isMatching = false;

        otherPlayers = new Dictionary<ushort, Player>();

        RegisterMsg(ProtoID.MSG_MATCH_START, OnMatchStart);
        RegisterMsg(ProtoID.MSG_MATCH_ROOM_PLAYER_INFO, OnPlayerInfo);
        RegisterMsg(ProtoID.MSG_MATCH_ROOM_REMOVE_PLAYER, OnPlayerRemove);
        RegisterMsg(ProtoID.MSG_DUNGEON_LEVEL, OnDungeonLevel);
        RegisterMsg(ProtoID.MSG_MATCH_READY, OnMatchReady);
        RegisterMsg(ProtoID.MSG_MATCH_FRIEND_ASK, OnFriendMatchAsk);
        RegisterEvent(EventID.RandomMatch, OnStartRandomMatch);
        RegisterEvent(EventID.FriendMatch, OnStartFriendMatch);
        RegisterEvent(EventID.FriendRankMatch, OnStartFriendRankMatch);
        RegisterEvent(EventID.MatchInfoUpdate, OnMatchInfoUpdate);
    }

    /// <summary>
    /// Clears the roster only; playerCount is left as it is.
    /// </summary>
    public void Reset()
    {
        otherPlayers.Clear();
    }

    void OnMatchStart(object p)
    {
        var msg = p as MPtMatchStart;
        // The level is stored and sent back to the server as a MPtDungeonLevel message.
        matchingDungeonLevel = msg.dungeonLevel;
        MPtDungeonLevel.Send(MProtocolManager.SendByteBuffer, matchingDungeonLevel);
    }

    void OnPlayerInfo(object p)
    {
        var msg = p as MPtMatchRoomPlayerInfos;
        foreach (var info in msg.infos)
        {
            // Skips self and players already in otherPlayers. Other players raise the count
            // and are recorded by key only, without a Player object.
            if (info.playerKey == (ushort)localPlayer.key || otherPlayers.ContainsKey(info.playerKey))
                continue;
            otherPlayers[info.playerKey] = null;
            playerCount++;
            EventManager.CallEvent(EventID.SetTeamCount, playerCount);
        }
    }

    void OnPlayerRemove(object p)
    {
        var msg = p as MPtMatchRoomRemovePlayer;
        Player player;
        if (otherPlayers.TryGetValue(msg.playerKey, out player))
        {
            if (msg.playerKey != localPlayer.key)
            {
                otherPlayers.Remove(msg.playerKey);
                // Entries added by OnPlayerInfo hold null, so there may be no object to destroy.
                if (player != null)
                    Destroy(player.gameObject);
            }
        }
    }

    void OnDungeonLevel(object p)
    {
        var msg = p as MPtDungeonLevel;
        // The roster is emptied before entering, so the next match starts with no stale keys.
        otherPlayers.Clear();
        MSceneManager.instance.EnterDungeon(msg.dungeonKey);
    }

    void OnMatchRoomInit(params object[] param)
    {
        int dungeonLevel = (int)param[0];
        playerCount = 1;
        MSceneManager.instance.LoadScene(19, () =>
        {
            localPlayer.EnableMoving();
            localPlayer.Reset();
            localPlayer.transform.position = Vector3.zero;
            MCamera.instance.Reset(Vector3.zero);
            MPtMatchStart.Send(MProtocolManager.SendByteBuffer, dungeonLevel);
        });
    }

    void OnStartRandomMatch(params object[] args)
    {
        int level = (int)args[0];
        isMatching = true;
        playerCount = 1;
        isFriendMatching = false;
        EventManager.CallEvent(EventID.SetMatchUIState, true);
        // The random match sends count and level with SetTeamCount. The friend variants also send
        // friendKey, while OnPlayerInfo sends only the count.
        EventManager.CallEvent(EventID.SetTeamCount, playerCount, level);
        MPtMatchStart.Send(MProtocolManager.SendByteBuffer, level);

    }

    void OnStartFriendMatch(params object[] args)
    {
        int level = (int)args[0];
        int friendKey = (int)args[1];
        isMatching = true;
        playerCount = 1;
        isFriendMatching = true;
        EventManager.CallEvent(EventID.SetMatchUIState, true);
        EventManager.CallEvent(EventID.SetTeamCount, playerCount, level, friendKey);
        // The last argument is false here and true in the ranked variant; it is the only
        // difference between the two.
        MPtMatchFriendAsk.Send(friendKey, level, false);

    }

    void OnStartFriendRankMatch(params object[] args)
    {
        int level = (int)args[0];
        int friendKey = (int)args[1];
        isMatching = true;
        playerCount = 1;
        isFriendMatching = true;
        EventManager.CallEvent(EventID.SetMatchUIState, true);
        EventManager.CallEvent(EventID.SetTeamCount, playerCount, level, friendKey);
        MPtMatchFriendAsk.Send(friendKey, level, true);
    }

    void OnMatchReady(object p)
    {
        var msg = p as MPtMatchReady;
        // The message's fields are not read; it only refreshes the icons of the
        // JumpToMultipleWindow instance.
        JumpToMultipleWindow.instance.SetIconsState();
    }

    void OnMatchInfoUpdate(params object[] args)
    {
        // The countdown window opens only while matching and with a nonzero countTime.
        if (isMatching && countTime != 0)
        {
            UIMixedManager.OpenUIWindow<JumpToMultipleWindow>(null, countTime, match_key);
        }
    }

    void OnFriendMatchAsk(object p)
    {
        var msg = p as MPtMatchFriendAsk;
        int friendKey = msg.friendKey;
        int level = msg.level;
        int dungeonType = msg.dungeonType;

        // The window receives friendKey, dungeonType and level, in that order.
        UIMixedManager.OpenUIWindow<TeamRequestWindow>(null, friendKey, dungeonType, level);
    }
}
