/*
 * Fills listEquip with a list of bag item records read from a ByteBuffer.
 */
using System.Collections.Generic;

class MPtEquipUpdate : MPtBase
{
	public List<MPsBagItemInfo> listEquip;

	public MPtEquipUpdate()
	{
		
	}

	public void Parse(ByteBuffer bb)
	{
		listEquip = bb.ReadList<MPsBagItemInfo>();
	}
}
