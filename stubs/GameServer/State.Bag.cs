// Part of the game-server stand-in: the rules of a record's bag, equipment and storage. An item of
// the record that neither a bag slot nor an equipment slot nor the repair dock holds is in storage.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public partial class Record
    {
        // Bag slots are 1..BagSize, as the client's MConstant.BagLocationEnd.
        public const int BagSize = 12;
        // Item types as the client's ItemType numbers them.
        public const ushort TypeWeapon = 101;
        public const ushort TypeExclusive = 102;
        // The item types each equipment slot (the client's EquipType) takes: weapons 1, 9, 10, skills
        // 2, 7, 8, then clothes, hat, ring and mantle.
        private static readonly Dictionary<int, ushort[]> SlotTypes = new Dictionary<int, ushort[]>
        {
            { 1, new[] { TypeWeapon } }, { 9, new[] { TypeWeapon } }, { 10, new[] { TypeWeapon } },
            { 2, new[] { TypeExclusive } }, { 7, new[] { TypeExclusive } }, { 8, new[] { TypeExclusive } },
            { 3, new ushort[] { 103, 104, 105 } }, { 4, new ushort[] { 106, 107, 108 } },
            { 5, new ushort[] { 109 } }, { 6, new ushort[] { 110 } },
        };

        /// <summary>
        /// The first empty bag slot, 0 when the bag is full.
        /// </summary>
        public int FreeBagSlot()
        {
            for (int location = 1; location <= BagSize; location++)
            {
                if (!bag.ContainsKey(location))
                {
                    return location;
                }
            }
            return 0;
        }

        public bool InStorage(Item item)
        {
            return !bag.ContainsValue(item.key) && !equip.ContainsValue(item.key) && !Docked(item);
        }

        /// <summary>
        /// An item fits a slot of its type if its item row names the record's class (or 0, any class).
        /// </summary>
        public bool Fits(Item item, int slot)
        {
            ushort[] types;
            if (!SlotTypes.TryGetValue(slot, out types) || !types.Contains(item.type))
            {
                return false;
            }
            foreach (JsonElement c in Conf.Row("item", item.itemId).GetProperty("equip_class").EnumerateArray())
            {
                if (c.GetInt32() == 0 || c.GetInt32() == roleId)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Empties the slot that holds the key; returns that slot, or 0.
        /// </summary>
        public static int Vacate(SortedDictionary<int, ulong> slots, ulong key)
        {
            foreach (KeyValuePair<int, ulong> slot in slots)
            {
                if (slot.Value == key)
                {
                    slots.Remove(slot.Key);
                    return slot.Key;
                }
            }
            return 0;
        }
    }
}
