/*
 * A message type whose Parse reads nothing, so the buffer position is left unchanged.
 */
using UnityEngine;

public class MPtActiveMagicalCircle : MPtBase
{
    public void Parse(ByteBuffer bb)
    {
    }
}
