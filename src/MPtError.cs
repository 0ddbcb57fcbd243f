/// <summary>
/// Message carrying one string, which Parse reads from the buffer into error.
/// </summary>
class MPtError : MPtBase
{
	public string error;

	public MPtError()
	{
		
	}

	public void Parse(ByteBuffer bb)
	{
		error = bb.ReadString();
	}
}
