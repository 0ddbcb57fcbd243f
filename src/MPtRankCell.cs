/*
 * Holds one single-player race ranking row, decoded as player key, name, role, rank level, time
 * taken and clear date. Rows are ordered so that an ascending sort lists the best first.
 */
using System;
using UnityEngine;


/// <summary>
/// 竞速单条信息
/// </summary>
public class MPtRankCell : MPtBase, System.IComparable<MPtRankCell>
{
    public int playerKey;
    public string name;
    public ushort role;
    public int rankLevel;
    public float takeTime;  //消耗时间
    public int date;        //通关时间

    public void Parse(ByteBuffer bb)
    {
        playerKey = bb.ReadInt();
        name = bb.ReadString();
        role = bb.ReadUshort();
        rankLevel = bb.ReadInt();
        takeTime = bb.ReadFloat();
        date = bb.ReadInt();
    }

    /// <summary>
    /// A higher rankLevel sorts first. On equal level the smaller takeTime wins, then the earlier
    /// date. Example: level 5 against level 3 returns -1; at level 5, a time of 12.5 sorts before
    /// 20.0.
    /// </summary>
    public int CompareTo(MPtRankCell item)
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
