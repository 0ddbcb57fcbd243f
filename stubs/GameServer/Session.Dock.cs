// Part of the game-server stand-in: the repair dock, where weapons taken out of the bag and the
// equipment recover their energy (120 list, 121 start, 122 collect, 123 back into the bag). The time
// a weapon needs and its full energy come from Resources/conf/item_weapon.json and constant.json,
// as the client's ItemHelper reads them.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public class Recovery
    {
        public ulong key;
        public uint begin;
        public uint end;
    }

    public partial class Record
    {
        // The dock takes at most this many weapons at once.
        public const int DockSize = 8;
        public List<Recovery> dock = new List<Recovery>();

        public bool Docked(Item item)
        {
            return dock.Exists(d => d.key == item.key);
        }
    }

    public partial class Session
    {
        // The client's ConstantID: seconds per energy point by star (0-4), extra energy by star (1-4).
        private const int TimeWeaponStarZero = 49;
        private const int MaxEnergyAddWeaponStarOne = 54;

        /// <summary>
        /// The weapon's energy row plus what its star adds.
        /// </summary>
        private static int MaxEnergy(Item item)
        {
            int energy = Conf.Int("item_weapon", item.itemId, "energy");
            return item.star > 0 && item.star <= StarMax ? energy + (int)Conf.Constant(MaxEnergyAddWeaponStarOne + item.star - 1) : energy;
        }

        /// <summary>
        /// 44: the item in bag slot from goes to to; 0 (the dock's move) takes it out of the bag.
        /// </summary>
        private void ChangeLocation(int from, int to)
        {
            if (record != null && to == 0 && record.bag.Remove(from))
            {
                SendSlots(47, record.bag, from);
            }
        }

        /// <summary>
        /// 120: key, start and end time of each docked weapon.
        /// </summary>
        private void SendDock()
        {
            Writer w = new Writer().Int(record.dock.Count);
            foreach (Recovery d in record.dock)
            {
                w.ULong(d.key).UInt(d.begin).UInt(d.end);
            }
            Send(120, w);
        }

        /// <summary>
        /// 121: a weapon short of energy that has left the bag and the equipment is docked from now
        /// until the missing energy at its star's seconds per point has passed.
        /// </summary>
        private void Dock(ulong key)
        {
            Item item = record != null ? record.Find(key) : null;
            if (item == null || item.type != Record.TypeWeapon || !record.InStorage(item)
                || record.dock.Count >= Record.DockSize || item.energy >= MaxEnergy(item))
            {
                return;
            }
            uint now = (uint)Now();
            double seconds = (MaxEnergy(item) - item.energy) * Conf.Constant(TimeWeaponStarZero + item.star);
            Recovery d = new Recovery { key = key, begin = now, end = now + (uint)Math.Round(seconds) };
            record.dock.Add(d);
            Send(121, new Writer().ULong(d.key).UInt(d.begin).UInt(d.end));
        }

        /// <summary>
        /// 122: once its time has passed, a docked weapon leaves the dock with its full energy.
        /// </summary>
        private void Collect(ulong key)
        {
            Recovery d = record != null ? record.dock.Find(r => r.key == key) : null;
            if (d == null || (uint)Now() < d.end)
            {
                return;
            }
            record.dock.Remove(d);
            Item item = record.Find(key);
            item.energy = (ushort)MaxEnergy(item);
            Send(122, new Writer().ULong(key));
        }

        /// <summary>
        /// 123: a collected weapon goes into the first empty bag slot; with the bag full it stays in storage.
        /// </summary>
        private bool BagAdd(ulong key)
        {
            Item item = record != null ? record.Find(key) : null;
            int location = item != null && record.InStorage(item) ? record.FreeBagSlot() : 0;
            if (location == 0)
            {
                return false;
            }
            record.bag[location] = key;
            SendSlots(47, record.bag, location);
            return true;
        }
    }
}
