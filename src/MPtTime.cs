/*
 * Parse reads one unsigned integer from the buffer into time.
 */
using UnityEngine;

public class MPtTime : MPtBase
{
	public uint time;
	public MPtTime()
	{}
	public void Parse(ByteBuffer bb)
	{
		time = bb.ReadUint();
	}
}
