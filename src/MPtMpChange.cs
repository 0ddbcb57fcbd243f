/// <summary>
/// Message whose Parse reads one int from the buffer into changeVal.
/// </summary>
class MPtMpChange : MPtBase
{
	public int changeVal;

	public MPtMpChange()
	{
		
	}

	public void Parse(ByteBuffer bb)
	{
		changeVal = bb.ReadInt();
	}
}
