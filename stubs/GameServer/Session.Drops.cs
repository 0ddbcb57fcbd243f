// Part of the game-server stand-in: what a killed monster leaves on the ground of its run and how the
// player takes it. Each drop of the monster's new_monster row (a field only the server reads: item id
// and chance in percent) lies at its place: an HP potion (451), energy orbs, skill stones and items
// (45, by index). A pick (38) near a potion or an item moves it into the record (52 potions, 104/47
// items); collected coins (151, every 20), orbs (91) and stones (153) are paid from what the run
// dropped. A potion (50) heals (53); a treasure box (301) gives the items of its tier's prize row.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
    public class Drop
    {
        public int index;
        public int itemId;
        public float x, y;
    }

    public partial class Record
    {
        public int hpPotion;
    }

    public partial class DungeonRun
    {
        /// <summary>
        /// Potions and items on the ground, by index; coins, orbs and stones dropped and not yet collected.
        /// </summary>
        public readonly Dictionary<int, Drop> drops = new Dictionary<int, Drop>();
        public int coins;
        public int orbs;
        public int stones;
        public readonly HashSet<string> openedBoxes = new HashSet<string>();
    }

    public partial class World
    {
        private int nextDropIndex = 1;

        public int NewDropIndex()
        {
            return nextDropIndex++;
        }
    }

    public partial class Session
    {
        // Item ids of the drops the client shows apart (MMonsterManager.OnDropUpdate), and of the HP potion.
        private const int EnergyOrb = 3;
        private const int SkillStone = 6;
        private const int HpPotion = 100;
        // Coins a monster drops (450), coins the client reports at once (151).
        private const ushort GoldCoins = 10;
        private const int CoinsPerReport = 20;
        // The client's ConstantID: the HP potion cap, the value of a coin or an orb.
        private const int HpPotionMax = 4;
        private const int DropValue = 33;

        /// <summary>
        /// The monster's coins (450) and each drop of its row that comes up.
        /// </summary>
        private void DropLoot(Monster m)
        {
            Broadcast(run, 450, new Writer().UShort(GoldCoins).Float(m.x).Float(m.y));
            run.coins += GoldCoins;
            JsonElement drops;
            if (!Conf.Row("new_monster", m.id).TryGetProperty("drop", out drops))
            {
                return;
            }
            var listed = new List<Drop>();
            foreach (JsonElement d in drops.EnumerateArray())
            {
                if (random.Next(100) >= d.GetProperty("pr").GetInt32())
                {
                    continue;
                }
                var drop = new Drop { index = world.NewDropIndex(), itemId = d.GetProperty("prize_id").GetInt32(), x = m.x, y = m.y };
                if (drop.itemId == HpPotion)
                {
                    run.drops[drop.index] = drop;
                    Broadcast(run, 451, new Writer().Int(drop.index).Float(drop.x).Float(drop.y));
                    continue;
                }
                if (drop.itemId == EnergyOrb)
                {
                    run.orbs++;
                }
                else if (drop.itemId == SkillStone)
                {
                    run.stones++;
                }
                else
                {
                    run.drops[drop.index] = drop;
                }
                listed.Add(drop);
            }
            if (listed.Count > 0)
            {
                // MPsDropInfo: index, item id, quality, place.
                Writer w = new Writer().Int(listed.Count);
                foreach (Drop drop in listed)
                {
                    w.Int(drop.index).Int(drop.itemId).UShort((ushort)Conf.Int("item", drop.itemId, "quality")).Float(drop.x).Float(drop.y);
                }
                Broadcast(run, 45, w);
            }
        }

        /// <summary>
        /// 38: a potion below the cap (52 with the count) or an item into a free bag slot (104, 47);
        /// then 38 with the index and the item's key (0 for a potion).
        /// </summary>
        private void Pick(int index)
        {
            Drop drop;
            if (run == null || !Alive || !run.drops.TryGetValue(index, out drop))
            {
                return;
            }
            ulong key = 0;
            if (drop.itemId == HpPotion)
            {
                if (record.hpPotion >= (int)Conf.Constant(HpPotionMax))
                {
                    return;
                }
                record.hpPotion++;
                Send(52, new Writer().Int(record.hpPotion));
            }
            else
            {
                if (record.FreeBagSlot() == 0)
                {
                    return;
                }
                key = Give(drop.itemId).key;
            }
            run.drops.Remove(index);
            Send(38, new Writer().Int(index).ULong(key));
        }

        /// <summary>
        /// 50: a potion heals by the heal of its attr row, up to the full hp (53), if the player has one
        /// and is hurt (52 with the count left).
        /// </summary>
        private void UsePotion(int potionId)
        {
            if (run == null || !Alive || potionId != HpPotion || record.hpPotion <= 0 || hp >= maxHp)
            {
                return;
            }
            record.hpPotion--;
            int heal = Math.Min(Conf.Int("attr", Conf.Int("item", HpPotion, "attr_id"), "heal"), maxHp - hp);
            hp += heal;
            Send(53, new Writer().Int(heal));
            Send(52, new Writer().Int(record.hpPotion));
        }

        private void SendPotions()
        {
            Send(52, new Writer().Int(record.hpPotion));
        }

        /// <summary>
        /// 151: twenty collected coins (or what is left of the run's), each worth constant 33 (152).
        /// </summary>
        private void CollectCoins()
        {
            int coins = run != null ? Math.Min(CoinsPerReport, run.coins) : 0;
            if (coins == 0)
            {
                return;
            }
            run.coins -= coins;
            record.gold += coins * (int)Conf.Constant(DropValue);
            Send(152, new Writer().Int(record.gold));
        }

        /// <summary>
        /// 91: an orb of the run charges the worn weapon by constant 33, up to its full energy (91 with
        /// what it took).
        /// </summary>
        private void ChargeWeapon()
        {
            ulong key;
            if (run == null || run.orbs == 0 || !record.equip.TryGetValue(WeaponSlot, out key))
            {
                return;
            }
            run.orbs--;
            Item weapon = record.Find(key);
            int charge = Math.Min((int)Conf.Constant(DropValue), MaxEnergy(weapon) - weapon.energy);
            weapon.energy = (ushort)(weapon.energy + charge);
            Send(91, new Writer().Int(charge));
        }

        /// <summary>
        /// 153: a skill stone of the run becomes a skill page of the purse (150).
        /// </summary>
        private void ClaimSkillStone()
        {
            if (run == null || run.stones == 0)
            {
                return;
            }
            run.stones--;
            record.skillPage++;
            SendPurse();
        }

        /// <summary>
        /// 301: a box (by its place, once a run) gives num items drawn from its tier's prize row.
        /// </summary>
        private void OpenTreasure(int tier, float x, float y)
        {
            string place = x + "," + y;
            if (run == null || !Alive || !Conf.Has("prize", tier) || !run.openedBoxes.Add(place))
            {
                return;
            }
            JsonElement prize = Conf.Row("prize", tier);
            JsonElement items = prize.GetProperty("type");
            for (int i = prize.GetProperty("num").GetInt32(); i > 0; i--)
            {
                Give(items[random.Next(items.GetArrayLength())].GetInt32());
            }
        }
    }
}
