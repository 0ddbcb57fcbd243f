using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Text;

namespace FlatBuffers
{
    /// <summary>
    /// Little-endian bytes with a cursor. FlatBufferBuilder writes into Data from the back; a
    /// received message body is read forward from Position, each Read moving past what it read.
    /// </summary>
    public class ByteBuffer
    {
        private byte[] _buffer;
        private int _pos;

        public ByteBuffer(byte[] buffer)
        {
            _buffer = buffer;
            _pos = 0;
        }

        public byte[] Data
        {
            get { return _buffer; }
        }

        public int Position
        {
            get { return _pos; }
            set { _pos = value; }
        }

        public short ReadShort()
        {
            short value = BinaryPrimitives.ReadInt16LittleEndian(_buffer.AsSpan(_pos));
            _pos += sizeof(short);
            return value;
        }

        public ushort ReadUshort()
        {
            ushort value = BinaryPrimitives.ReadUInt16LittleEndian(_buffer.AsSpan(_pos));
            _pos += sizeof(ushort);
            return value;
        }

        /// <summary>
        /// A single byte widened to ushort.
        /// </summary>
        public ushort ReadOneByteUshort()
        {
            return _buffer[_pos++];
        }

        public int ReadInt()
        {
            int value = BinaryPrimitives.ReadInt32LittleEndian(_buffer.AsSpan(_pos));
            _pos += sizeof(int);
            return value;
        }

        public uint ReadUint()
        {
            uint value = BinaryPrimitives.ReadUInt32LittleEndian(_buffer.AsSpan(_pos));
            _pos += sizeof(uint);
            return value;
        }

        public ulong ReadUlong()
        {
            ulong value = BinaryPrimitives.ReadUInt64LittleEndian(_buffer.AsSpan(_pos));
            _pos += sizeof(ulong);
            return value;
        }

        public float ReadFloat()
        {
            float value = BinaryPrimitives.ReadSingleLittleEndian(_buffer.AsSpan(_pos));
            _pos += sizeof(float);
            return value;
        }

        /// <summary>
        /// A ushort byte count, then that many UTF-8 bytes.
        /// </summary>
        public string ReadString()
        {
            int length = ReadUshort();
            string value = Encoding.UTF8.GetString(_buffer, _pos, length);
            _pos += length;
            return value;
        }

        /// <summary>
        /// An int count, then that many objects, each read by its own Parse.
        /// </summary>
        public List<T> ReadList<T>() where T : MPtBase, new()
        {
            int count = ReadInt();
            List<T> list = new List<T>(count);
            for (int i = 0; i < count; i++)
            {
                list.Add(ReadClass<T>());
            }
            return list;
        }

        public T[] ReadArray<T>() where T : MPtBase, new()
        {
            int count = ReadInt();
            T[] array = new T[count];
            for (int i = 0; i < count; i++)
            {
                array[i] = ReadClass<T>();
            }
            return array;
        }

        public T ReadClass<T>() where T : MPtBase, new()
        {
            T value = new T();
            value.Parse(this);
            return value;
        }

        /// <summary>
        /// An int count, then that many values, each read by read.
        /// </summary>
        public List<T> ReadList<T>(Func<T> read)
        {
            int count = ReadInt();
            List<T> list = new List<T>(count);
            for (int i = 0; i < count; i++)
            {
                list.Add(read());
            }
            return list;
        }
    }
}
