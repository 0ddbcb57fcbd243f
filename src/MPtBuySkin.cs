/*
 * Parse reads one string from the buffer into skin_element.
 */
using UnityEngine;

public class MPtBuySkin : MPtBase
{
	public string skin_element;
	public MPtBuySkin()
	{}
	public void Parse(ByteBuffer bb)
	{
		skin_element = bb.ReadString();
	}
}
