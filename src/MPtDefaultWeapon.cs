/*
 * Reads one unsigned 16-bit key from a ByteBuffer into a message object.
 */
using System;

public class MPtDefaultWeapon : MPtBase
{
	public UInt16 key;

	public MPtDefaultWeapon()
	{
		
	}

	public void Parse(ByteBuffer bb)
	{
		key = bb.ReadUshort();
	}
}
