// Part of the game-server stand-in: little-endian reading and writing of the client's wire format
// (strings are a ushort byte count and UTF-8, lists an int count and the elements).
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace GameServer
{
    public class Reader
    {
        private readonly BinaryReader r;

        public Reader(byte[] body)
        {
            r = new BinaryReader(new MemoryStream(body));
        }

        public int Int() { return r.ReadInt32(); }
        public short Short() { return r.ReadInt16(); }

        public List<int> IntList()
        {
            int count = r.ReadInt32();
            var list = new List<int>();
            for (int i = 0; i < count; i++)
            {
                list.Add(r.ReadInt32());
            }
            return list;
        }
        public ushort UShort() { return r.ReadUInt16(); }
        public bool AtEnd() { return r.BaseStream.Position == r.BaseStream.Length; }
        public float Float() { return r.ReadSingle(); }
        public ulong ULong() { return r.ReadUInt64(); }
        public bool Bool() { return r.ReadByte() != 0; }
        public int Left { get { return (int)(r.BaseStream.Length - r.BaseStream.Position); } }

        public string String()
        {
            ushort count = r.ReadUInt16();
            return Encoding.UTF8.GetString(r.ReadBytes(count));
        }
    }

    public class Writer
    {
        private readonly MemoryStream ms = new MemoryStream();
        private readonly BinaryWriter w;

        public Writer()
        {
            w = new BinaryWriter(ms);
        }

        public Writer Int(int v) { w.Write(v); return this; }
        public Writer UInt(uint v) { w.Write(v); return this; }
        public Writer Short(short v) { w.Write(v); return this; }
        public Writer Byte(byte v) { w.Write(v); return this; }
        public Writer UShort(ushort v) { w.Write(v); return this; }
        public Writer ULong(ulong v) { w.Write(v); return this; }
        public Writer Float(float v) { w.Write(v); return this; }

        public Writer String(string v)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(v);
            w.Write((ushort)bytes.Length);
            w.Write(bytes);
            return this;
        }

        /// <summary>
        /// A server frame: int length (id and body, not itself), ushort id, body.
        /// </summary>
        public byte[] Frame(ushort id)
        {
            w.Flush();
            byte[] body = ms.ToArray();
            MemoryStream frame = new MemoryStream();
            BinaryWriter f = new BinaryWriter(frame);
            f.Write(2 + body.Length);
            f.Write(id);
            f.Write(body);
            f.Flush();
            return frame.ToArray();
        }
    }
}
