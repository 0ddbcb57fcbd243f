// Part of the game-server stand-in: the smith's enhance (102) and evolve (103) of a weapon or skill
// book, paid as the client's cost tables give it (Resources/conf/weapon_upgrade_cost.json,
// skill_upgrade_cost.json), with the purse sent as 150.
using System.Text.Json;

namespace GameServer
{
    public partial class Session
    {
        // The highest star, as the client's Star.STAR_MAX.
        private const int StarMax = 4;

        /// <summary>
        /// A weapon's level cap at its star: 10 at star 0, 5 more for each star.
        /// </summary>
        private static int LevelCap(Item item)
        {
            return (item.star + 2) * 5;
        }

        /// <summary>
        /// The weapon_upgrade_cost row of the weapon's quality and star (five rows a quality).
        /// </summary>
        private static JsonElement WeaponCost(Item item)
        {
            return Conf.Row("weapon_upgrade_cost", Conf.Int("item", item.itemId, "quality") * 5 + item.star);
        }

        /// <summary>
        /// 102: a weapon below its level cap gains a level for the gold its cost row names at that level.
        /// </summary>
        private void Enhance(ulong key)
        {
            Item item = record != null ? record.Find(key) : null;
            if (item == null || item.type != Record.TypeWeapon || item.lv >= LevelCap(item)
                || !Pay(WeaponCost(item).GetProperty("cost")[item.lv - 1].GetInt32(), 0, 0))
            {
                return;
            }
            item.lv++;
            Send(102, new Writer().ULong(key).UShort(item.lv));
        }

        /// <summary>
        /// 103: a weapon at its level cap goes up a star at level 1 for gold and stones; a skill book
        /// goes up a star for gold and skill pages. Neither goes past the highest star.
        /// </summary>
        private void Evolve(ulong key)
        {
            Item item = record != null ? record.Find(key) : null;
            if (item == null || item.star >= StarMax)
            {
                return;
            }
            if (item.type == Record.TypeWeapon)
            {
                JsonElement cost = WeaponCost(item).GetProperty("star_cost");
                if (item.lv < LevelCap(item) || !Pay(cost[0].GetInt32(), cost[1].GetInt32(), 0))
                {
                    return;
                }
                item.lv = 1;
            }
            else if (item.type != Record.TypeExclusive
                || !Pay(Conf.Int("skill_upgrade_cost", item.star, "gold"), 0, Conf.Int("skill_upgrade_cost", item.star, "book")))
            {
                return;
            }
            item.star++;
            Send(103, new Writer().ULong(key).UShort(item.star));
        }

        /// <summary>
        /// Takes the gold, stones and skill pages if the record has them all, and sends the purse.
        /// </summary>
        private bool Pay(int gold, int stone, int pages)
        {
            if (record.gold < gold || record.stone < stone || record.skillPage < pages)
            {
                return false;
            }
            record.gold -= gold;
            record.stone -= stone;
            record.skillPage -= pages;
            SendPurse();
            return true;
        }
    }
}
