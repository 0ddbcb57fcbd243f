/*
 * Reads one unsigned 16-bit key from a ByteBuffer into a message object.
 */
using System;

public class MPtMianWeaponReset : MPtBase
{
    public UInt16 key;
    public MPtMianWeaponReset()
    {
		
    }

    public void Parse(ByteBuffer bb)
    {
        key = bb.ReadUshort();
    }
}
