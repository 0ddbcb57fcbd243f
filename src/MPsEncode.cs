/*
 * Requires an Encode method that takes a FlatBufferBuilder.
 */
using FlatBuffers;
using UnityEngine;

public interface MPsEncode
{
    void Encode(FlatBufferBuilder builder);
}
