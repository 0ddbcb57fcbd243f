/*
 * Parses an attribute as an int key and an int value, and a record as four ints (record id, role
 * id, level, exp) followed by an int list of costume ids.
 */
using System.Collections.Generic;

public class MPsAttr : MPtBase
{
    public int attrKey;
    public int attrValue;

    public void Parse(ByteBuffer bb)
    {
        attrKey = bb.ReadInt();
        attrValue = bb.ReadInt();
    }
}
public class MPsRecord : MPtBase
{
    /// <summary>
    /// Holds 1 until Parse overwrites it.
    /// </summary>
    public int recordId = 1;
    public int roleId;
    public int lv;
    public int exp;
    public List<int> costumeIDList;
    public void Parse(ByteBuffer bb)
    {
        recordId = bb.ReadInt();
        roleId = bb.ReadInt();
        lv = bb.ReadInt();
        exp = bb.ReadInt();
        costumeIDList = bb.ReadList(
        () =>
        {
            return bb.ReadInt();
        }
        );
    }
}
