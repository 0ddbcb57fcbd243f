using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Text;

namespace FlatBuffers
{
    /// <summary>
    /// Writes little-endian values back to front: each Put goes in front of what was put before, so
    /// the last value put is the first on the wire. A message is therefore built by putting its
    /// fields in reverse order and its id and size last.
    /// </summary>
    public class FlatBufferBuilder
    {
        private ByteBuffer _bb;
        /// <summary>
        /// Index in DataBuffer.Data of the first byte put so far; everything from here to the end
        /// is the message.
        /// </summary>
        private int _space;

        public FlatBufferBuilder(int initialSize)
        {
            _bb = new ByteBuffer(new byte[initialSize]);
            _space = initialSize;
        }

        /// <summary>
        /// After SimpleFinish, Position is where the message starts in Data.
        /// </summary>
        public ByteBuffer DataBuffer
        {
            get { return _bb; }
        }

        public void SimpleClear()
        {
            _space = _bb.Data.Length;
        }

        public void SimpleFinish()
        {
            _bb.Position = _space;
        }

        /// <summary>
        /// Bytes put since the last SimpleClear.
        /// </summary>
        public int GetBufferSize()
        {
            return _bb.Data.Length - _space;
        }

        /// <summary>
        /// Makes room for size bytes in front of the current ones. When the buffer is full it is
        /// doubled, with what was put so far moved to the end of the new one.
        /// </summary>
        private void Prep(int size)
        {
            while (_space < size)
            {
                int oldSize = _bb.Data.Length;
                byte[] newData = new byte[oldSize * 2];
                Buffer.BlockCopy(_bb.Data, 0, newData, oldSize, oldSize);
                _bb = new ByteBuffer(newData);
                _space += oldSize;
            }
            _space -= size;
        }

        public void PutBool(bool x)
        {
            Prep(1);
            _bb.Data[_space] = (byte)(x ? 1 : 0);
        }

        public void PutShort(short x)
        {
            Prep(sizeof(short));
            BinaryPrimitives.WriteInt16LittleEndian(_bb.Data.AsSpan(_space), x);
        }

        public void PutUshort(ushort x)
        {
            Prep(sizeof(ushort));
            BinaryPrimitives.WriteUInt16LittleEndian(_bb.Data.AsSpan(_space), x);
        }

        public void PutInt(int x)
        {
            Prep(sizeof(int));
            BinaryPrimitives.WriteInt32LittleEndian(_bb.Data.AsSpan(_space), x);
        }

        public void PutUlong(ulong x)
        {
            Prep(sizeof(ulong));
            BinaryPrimitives.WriteUInt64LittleEndian(_bb.Data.AsSpan(_space), x);
        }

        public void PutFloat(float x)
        {
            Prep(sizeof(float));
            BinaryPrimitives.WriteSingleLittleEndian(_bb.Data.AsSpan(_space), x);
        }

        /// <summary>
        /// On the wire: a ushort byte count, then the UTF-8 bytes.
        /// </summary>
        public void PutString(string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            Prep(bytes.Length);
            Buffer.BlockCopy(bytes, 0, _bb.Data, _space, bytes.Length);
            PutUshort((ushort)bytes.Length);
        }

        /// <summary>
        /// On the wire: an int count, then the elements in list order (put here from last to
        /// first).
        /// </summary>
        public void PutList<T>(List<T> list, Action<T> put)
        {
            for (int i = list.Count - 1; i >= 0; i--)
            {
                put(list[i]);
            }
            PutInt(list.Count);
        }
    }
}
