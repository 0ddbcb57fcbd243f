/*
 * Reads an int count then that many ulong item keys into a fresh list; a count of zero or less
 * leaves it empty.
 */
using System.Collections.Generic;

public class MPtOtherRecordItem : MPtBase
{
    public List<ulong> items;

    public MPtOtherRecordItem()
    {
    }

    public void Parse(ByteBuffer bb)
    {
        items = new List<ulong>();

        int listItemsCount = bb.ReadInt();
        for (int i = 0; i < listItemsCount; ++i)
        {
            ulong itemKey = bb.ReadUlong();
            items.Add(itemKey);
        }
    }
}
