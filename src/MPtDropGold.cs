/*
 * Reads a dropped gold count and its x and y position from a ByteBuffer, in that order.
 */
using System;

public class MPtDropGold : MPtBase
{
	public UInt16 count;
    public float x;
    public float y;
	public MPtDropGold()
	{
		
	}

	public void Parse(ByteBuffer bb)
	{
		count = bb.ReadUshort();
		x = bb.ReadFloat();
		y = bb.ReadFloat();
	}
}
