/// <summary>
/// Buff kind, compared with conf_buff.buff_type (Player) and sent as MPtMonsterBuff.buffType.
/// Player.AddBuff already uses 5 (defence), 7 (final speed), 8 (song), 9 (crit) and 10 (skill
/// power) for its effect animations, so those numbers are not reused for other kinds.
/// </summary>
public enum BuffType
{
    BUFF_DIZZY = 1,         //眩晕
    BUFF_FREEZE = 2,        //冰冻
    BUFF_PALSY = 3,         //麻痹
    BUFF_SILENCE = 4,       //沉默
    BUFF_ATK_SPD = 6,       //攻速
    BUFF_FINAL_SPD = 7,     //移速
    BUFF_BLIND = 11,        //致盲
    BUFF_POISON = 12,       //中毒
    BUFF_FIRE = 13,         //燃烧
    BUFF_MONSTER_SLOW = 14, //怪物减速
    BUFF_PLAYER_FROG = 15,  //变青蛙
}
