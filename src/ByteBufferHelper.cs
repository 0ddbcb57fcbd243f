/*
 * Decodes a Vector2 stored as two shorts divided by 16 (40 becomes 2.5), and formats bytes as
 * lowercase hex pairs, each followed by an underscore.
 */
using UnityEngine;
using System.Text;

public class ByteBufferHelper
{
    public static Vector2 ReadVector2(ByteBuffer bb)
    {
        short x = bb.ReadShort();
        short y = bb.ReadShort();
        return new Vector2((float)x / 16.0f, (float)y / 16.0f);
    }

    public static string ByteArrayToString(byte[] ba)
    {
        StringBuilder hex = new StringBuilder(ba.Length * 2);
        foreach (byte b in ba)
        {
            hex.AppendFormat("{0:x2}_", b);
        }
        return hex.ToString();
    }
}
