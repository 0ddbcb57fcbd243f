/*
 * Holds one two-player race ranking row: each player's key, name and role in that order, then the
 * shared rank level, time taken and clear date. Rows are ordered the same way as the single-player
 * row.
 */
using UnityEngine;


//双人竞速榜单
public class MPtRankDoubleCell : MPtBase, System.IComparable<MPtRankDoubleCell>
{
    public int playerKey1;
    public string name1;
    public ushort role1;

    public int playerKey2;
    public string name2;
    public ushort role2;

    public int rankLevel;
    public float takeTime;  //消耗时间
    public int date;        //通关时间

    public void Parse(ByteBuffer bb)
    {
        playerKey1 = bb.ReadInt();
        name1 = bb.ReadString();
        role1 = bb.ReadUshort();
        playerKey2 = bb.ReadInt();
        name2 = bb.ReadString();
        role2 = bb.ReadUshort();
        rankLevel = bb.ReadInt();
        takeTime = bb.ReadFloat();
        date = bb.ReadInt();
    }

    /// <summary>
    /// Ranks by rankLevel descending, then takeTime ascending, then date ascending; the player
    /// fields never affect the order. Example: with equal level 4 and time 30.0, date 100 sorts
    /// before date 200.
    /// </summary>
    public int CompareTo(MPtRankDoubleCell item)
    {
        if (this.rankLevel > item.rankLevel)
        {
            return -1;
        }
        else if (this.rankLevel == item.rankLevel)
        {
            if(this.takeTime < item.takeTime)
            {
                return -1;
            }
            else if(this.takeTime == item.takeTime)
            {
                if(this.date < item.date)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                return 1;
            }
           
        }
        else
        {
            return 1;
        }
    }


}
