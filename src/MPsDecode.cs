/*
 * Requires a Parse method that takes a FlatBuffers ByteBuffer.
 */
using FlatBuffers;

public interface MPsDecode
{
    void Parse(ByteBuffer bb);
}
