/*
 * Plain data holder pairing a message's text with an item; fields start as null and zero.
 */
using UnityEngine;

public class MessageWindowInfo
{
    public string textMassage;//本文
    public ulong itemKey;//渡したいアイテムのユニークキー
    public int itemId;//渡したいアイテムのID
}
