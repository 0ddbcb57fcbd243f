/// <summary>
/// Reads a single int hpPotion, the only field in the message.
/// </summary>
class MPtPotionUpdate : MPtBase
{
    public int hpPotion;

    public MPtPotionUpdate() { }

    public void Parse(ByteBuffer bb)
    {
        hpPotion = bb.ReadInt();
    }
}
