/*
 * Decodes five ushort values into a dictionary keyed 1 to 5 in read order. Parse builds a new
 * dictionary each time, so no earlier entries survive.
 */
using System.Collections.Generic;
using UnityEngine;

public class MPtRoleUnlock : MPtBase
{
    public Dictionary<int, ushort> dicRolesHighLevel;

    public MPtRoleUnlock()
    {

    }

    public void Parse(ByteBuffer bb)
    {
        dicRolesHighLevel = new Dictionary<int, ushort>();
        dicRolesHighLevel[1] = bb.ReadUshort();
        dicRolesHighLevel[2] = bb.ReadUshort();
        dicRolesHighLevel[3] = bb.ReadUshort();
        dicRolesHighLevel[4] = bb.ReadUshort();
        dicRolesHighLevel[5] = bb.ReadUshort();
    }
}
