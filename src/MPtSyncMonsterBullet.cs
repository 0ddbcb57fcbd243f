/*
 * Parse replaces arrayBullet with an array of MPsSyncBullet read from the buffer; MessageId is the
 * constant 14.
 */
using UnityEngine;

public class MPtSyncMonsterBullet : MPtBase
{
	public const int MessageId = 14;
	public MPsSyncBullet[] arrayBullet;
	public MPtSyncMonsterBullet()
	{}
	public void Parse(ByteBuffer bb)
	{
		arrayBullet = bb.ReadArray<MPsSyncBullet>();
	}
}
