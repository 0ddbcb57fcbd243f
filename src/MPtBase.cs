/*
 * Empty common base class; every derived message type shown adds a Parse reading from a
 * ByteBuffer.
 */
using UnityEngine;

public class MPtBase
{
    public MPtBase()
    {
    }
}
