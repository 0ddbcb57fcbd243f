/*
 * Declares the same Parse(ByteBuffer) shape as MPsDecode, under a separate interface.
 */
using FlatBuffers;
using UnityEngine;

public interface MPtBase
{
    void Parse(ByteBuffer bb);
}
