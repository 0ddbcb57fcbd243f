/// <summary>
/// Message whose Parse reads one int from the buffer into val.
/// </summary>
class MPtMpUpdate : MPtBase
{
	public int val;

	public MPtMpUpdate()
	{
		
	}

	public void Parse(ByteBuffer bb)
	{
		val = bb.ReadInt();
	}
}
