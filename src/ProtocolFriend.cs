/*
 * Friend-list messages. Most Send methods have the same shape: take the shared builder from
 * MProtocolManager, clear it, put one int key, then put the protocol id and a length, finish, and
 * pass the bytes to MTcpManager. Each Parse reads its reply in a fixed order. MPtFriendUnit is the
 * record nested inside the search, init and update replies, and its status decides whether more
 * fields follow.
 */
using System.Collections.Generic;
public class MPtFriendAskAgree
{
    public static void Send(int key)
    {
        var builder = MProtocolManager.SendByteBuffer;
        // The builder is shared by every sender here, so it is cleared to make sure this message
        // does not start from an earlier one's contents.
        builder.SimpleClear();

        builder.PutInt(key);
        builder.PutInt((int)ProtoID.MSG_FRIEND_ASK_AGREE);
        // GetBufferSize() is evaluated before PutInt appends, so the length counts the key and
        // protocol id but not the length field itself.
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        // The size is read again after SimpleFinish and now includes the length field; the bytes
        // are sent starting at the buffer's current Position.
        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
/// <summary>
/// Same layout as the agree message; only the protocol id differs.
/// </summary>
public class MPtFriendAskDecline
{
    public static void Send(int key)
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutInt(key);
        builder.PutInt((int)ProtoID.MSG_FRIEND_ASK_DECLINE);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
/// <summary>
/// Same single-key layout again, under the send-request protocol id.
/// </summary>
public class MPtFriendAskSend
{
    public static void Send(int key)
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutInt(key);
        builder.PutInt((int)ProtoID.MSG_FRIEND_ASK_SEND);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
public class MPtFriendDelete : MPtBase
{
    public int playerKey;
    public FriendType type;
    public void Parse(ByteBuffer bb)
    {
        playerKey = bb.ReadInt();
        // The int is cast without checking, so a value that matches no FriendType member is stored
        // as is, without an error.
        type = (FriendType)bb.ReadInt();
    }

    public static void Send(int key)
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutInt(key);
        builder.PutInt((int)ProtoID.MSG_FRIEND_DELETE);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
public class MptFriendRecentMatchDelete : MPtBase
{
    /// <summary>
    /// Reads nothing from the reply.
    /// </summary>
    public void Parse(ByteBuffer bb)
    {
    }

    public static void Send(int key)
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutInt(key);
        builder.PutInt((int)ProtoID.MSG_FRIEND_RECENT_MATCH_DELETE);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
public class MPtFriendSearch : MPtBase
{
    public bool bFound;
    public MPtFriendUnit playerFound;
    public void Parse(ByteBuffer bb)
    {
        // Only exactly 1 means found. Any other value leaves playerFound unassigned, which is null
        // on a new instance.
        bFound = bb.ReadInt() == 1 ? true : false;
        if (bFound)
        {
            // The unit is parsed from the same buffer, so its fields must directly follow the
            // flag.
            playerFound = new MPtFriendUnit();
            playerFound.Parse(bb);
        }
    }

    public static void Send(int key)
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutInt(key);
        builder.PutInt((int)ProtoID.MSG_FRIEND_SEARCH);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
public class MPtFriendsInit : MPtBase
{
    public List<MPtFriendUnit> listFriend;
    public void Parse(ByteBuffer bb)
    {
        listFriend = bb.ReadList<MPtFriendUnit>();
    }

    /// <summary>
    /// The init request carries no key, so its length covers only the protocol id.
    /// </summary>
    public static void Send()
    {
        var builder = MProtocolManager.SendByteBuffer;
        builder.SimpleClear();

        builder.PutInt((int)ProtoID.MSG_FRIENDS_INIT);
        builder.PutInt(builder.GetBufferSize());
        builder.SimpleFinish();

        MTcpManager.instance.Send(builder.DataBuffer.Data, builder.DataBuffer.Position, builder.GetBufferSize());
    }
}
/// <summary>
/// Same wire layout as the init reply, but this class has no Send method.
/// </summary>
public class MPtFriendsUpdate : MPtBase
{
    public List<MPtFriendUnit> listFriend;
    public void Parse(ByteBuffer bb)
    {
        listFriend = bb.ReadList<MPtFriendUnit>();
    }
}
/// <summary>
/// One friend record; how long it is on the wire depends on its status.
/// </summary>
public class MPtFriendUnit : MPtBase
{
    public int playerKey;
    public string name;
    public FriendType type;
    public FriendStatus state;
    public ushort role;
    public ushort lv;
    public List<int> costumeIds;

    public void Parse(ByteBuffer bb)
    {
        playerKey = bb.ReadInt();
        name = bb.ReadString();
        type = (FriendType)bb.ReadInt();
        state = (FriendStatus)bb.ReadInt();
        // Offline records end after the status. Role, level and costumes are not read, so they are
        // zeroed and costumeIds is set to null, and callers must check it for null. Reading them
        // here would consume the next record's bytes.
        if (state == FriendStatus.Offline)
        {
            role = 0;
            lv = 0;
            costumeIds = null;
        }
        else
        {
            // Every status other than Offline adds role and level as ushorts, then an int list of
            // costume ids.
            role = bb.ReadUshort();
            lv = bb.ReadUshort();
            costumeIds = bb.ReadList(
            () =>
            {
                return bb.ReadInt();
            }
            );
        }
    }
}
