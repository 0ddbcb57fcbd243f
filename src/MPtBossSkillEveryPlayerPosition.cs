/*
 * Parses a skill id and an int count of float x,y pairs, turning each pair into a Vector3 with z
 * fixed at 0; a count of 0 gives an empty array.
 */
using System.Collections.Generic;
using UnityEngine;

public class MPtBossSkillEveryPlayerPosition : MPtBase
{
    public Vector3[] positions;
    public int skillId;
    public void Parse(ByteBuffer bb)
    {
        skillId = bb.ReadInt();
        int count = bb.ReadInt();
        List<Vector3> positionList = new List<Vector3>();
        for (int i = 0; i < count; i++)
        {
            positionList.Add(new Vector3(bb.ReadFloat(), bb.ReadFloat(), 0));
        }
        positions = positionList.ToArray();
    }
}
