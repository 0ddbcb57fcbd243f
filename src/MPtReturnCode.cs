/*
 * Holds two ushort return codes, Ok as 1 and StorageFull as 30.
 */
using UnityEngine;

public class MPtReturnCode
{
    public const ushort Ok = 1;
    public const ushort StorageFull = 30;
}
