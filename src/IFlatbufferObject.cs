/*
 * Binds a FlatBuffers table to an offset inside a ByteBuffer.
 */
using FlatBuffers;

public interface IFlatbufferObject
{
    void __init(int _i, ByteBuffer _bb);
    ByteBuffer ByteBuffer { get; }
}
