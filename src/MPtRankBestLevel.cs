/*
 * Parse reads an int into level, then a float into time, in that order.
 */
using UnityEngine;

public class MPtRankBestLevel : MPtBase
{
	public int level;
	public float time;
	public MPtRankBestLevel()
	{}
	public void Parse(ByteBuffer bb)
	{
		level = bb.ReadInt();
		time = bb.ReadFloat();
	}
}
