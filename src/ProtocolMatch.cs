/*
 * Matchmaking messages: cancel, error, friend invites and their answers, ready, room player lists,
 * start and success. Senders clear the shared builder (or the caller's builder, for start), put
 * their fields, then the protocol id and a length read before it is put, finish, and pass the
 * bytes from the buffer's Position to MTcpManager. Parsers read replies in a fixed order; the room
 * reply is an array of player records, each parsed in turn.
 */
using System.Collections.Generic;

public class MPtMatchCancel : MPtBase
{
    public int matchKey;
    public void Parse(ByteBuffer bb)
    {
        matchKey = bb.ReadInt();
    }

    public static void Send(int matchKey)
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutInt(matchKey);
        builder.PutInt((int)ProtoID.MSG_MATCH_CANCEL);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
public class MPtMatchError : MPtBase
{
    public int errorCode;
    public void Parse(ByteBuffer bb)
    {
        errorCode = bb.ReadInt();
    }
}
public class MPtMatchFriendAsk : MPtBase
{
    public int friendKey;
    public int dungeonType;
    public int level;
    public void Parse(ByteBuffer bb)
    {
        friendKey = bb.ReadInt();
        dungeonType = bb.ReadInt();
        level = bb.ReadInt();
    }

    /// <summary>
    /// The put order (dungeon type, level, friend key) is part of the request layout, so changing
    /// it changes what the server reads. It is not the order this class's Parse reads.
    /// </summary>
    public static void Send(int friendKey, int level, bool isRank)
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        // true maps to EDungeonType.Rank and false to EDungeonType.NotRank; no other dungeon type
        // can be sent from here.
        if (isRank)
        {
            builder.PutInt((int)EDungeonType.Rank);
        }
        else
        {
            builder.PutInt((int)EDungeonType.NotRank);
        }
        builder.PutInt(level);
        builder.PutInt(friendKey);
        builder.PutInt((int)ProtoID.MSG_MATCH_FRIEND_ASK);
        // The length counts the three ints and the protocol id, but not itself.
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
/// <summary>
/// Answers an invite with the same three fields, in the same order, as the invite request, under
/// its own protocol id.
/// </summary>
public class MPtMatchFriendAskAgree
{
    public static void Send(int friendKey, int level, bool isRank)
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        if (isRank)
        {
            builder.PutInt((int)EDungeonType.Rank);
        }
        else
        {
            builder.PutInt((int)EDungeonType.NotRank);
        }
        builder.PutInt(level);
        builder.PutInt(friendKey);
        builder.PutInt((int)ProtoID.MSG_MATCH_FRIEND_ASK_AGREE);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
public class MPtMatchFriendAskDisagree : MPtBase
{
    public int friendKey;
    public void Parse(ByteBuffer bb)
    {
        // The reply holds only the friend key that declined.
        friendKey = bb.ReadInt();
    }

    public static void Send(int friendKey)
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutInt(friendKey);
        builder.PutInt((int)ProtoID.MSG_MATCH_FRIEND_ASK_DISAGREE);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
public class MPtMatchRankFriendAsk
{ }
public class MPtMatchReady : MPtBase
{
    public int playerKey;
    public void Parse(ByteBuffer bb)
    {
        playerKey = bb.ReadInt();
    }

    /// <summary>
    /// The request carries a match key, while the reply parsed above carries a player key.
    /// </summary>
    public static void Send(int matchKey)
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutInt(matchKey);
        builder.PutInt((int)ProtoID.MSG_MATCH_READY);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
public class MPtMatchRoomPlayerInfo : MPtBase
{
    /// <summary>
    /// Read as a ushort here; reading it as an int, as other player keys are read, would shift
    /// every field after it.
    /// </summary>
    public ushort playerKey;        //玩家Key
    public string name;             //玩家名字
    public ushort roleId;           //玩家角色Id
    public ushort lv;               //玩家级别
    public List<int> costumeIds;        //玩家服装
    public int weaponId;            //玩家武器
    public void Parse(ByteBuffer bb)
    {
        playerKey = bb.ReadUshort();
        name = bb.ReadString();
        roleId = bb.ReadUshort();
        lv = bb.ReadUshort();
        // The costume list sits between lv and weaponId, so all of it must be read before weaponId
        // is.
        costumeIds = bb.ReadList(
        () =>
        {
            return bb.ReadInt();
        }
        );
        weaponId = bb.ReadInt();
    }
}
public class MPtMatchRoomPlayerInfos : MPtBase
{
    public MPtMatchRoomPlayerInfo[] infos;
    public void Parse(ByteBuffer bb)
    {
        // Each array element is one room player record, read back to back from the same buffer.
        infos = bb.ReadArray<MPtMatchRoomPlayerInfo>();
    }
}
public class MPtMatchStart : MPtBase
{
    public ushort dungeonLevel;
    public void Parse(ByteBuffer bb)
    {
        dungeonLevel = bb.ReadUshort();
    }

    public static void Send(FlatBufferBuilder builder, int dungeonLevel)
    {
        builder.SimpleClear();

        // The narrowing cast is unchecked by default, so a level above 65535 wraps; 70000 becomes
        // 4464.
        builder.PutUshort((ushort)dungeonLevel);
        builder.PutInt((int)ProtoID.MSG_MATCH_START);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
public class MPtMatchSuccess : MPtBase
{
    public int matchKey;
    public void Parse(ByteBuffer bb)
    {
        matchKey = bb.ReadInt();
    }
}
