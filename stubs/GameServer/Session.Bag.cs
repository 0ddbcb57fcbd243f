// Part of the game-server stand-in: the bag, equipment, storage and gold of the started record, and
// the messages the client reads them from (47 bag, 51 equipment, 36 attributes, 105 item gone, 107/108
// into and out of storage, 152 gold).
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
    public partial class Session
    {
        private const int WeaponSlot = 1;

        /// <summary>
        /// 40: the equipment slot and the bag slot swap what they hold, either of them may be empty;
        /// an item from the bag goes on only where it fits. Location 0 (the repair dock's move) takes
        /// the worn item off into neither.
        /// </summary>
        private void Equip(int slot, int location)
        {
            if (record == null || location < 0 || location > Record.BagSize)
            {
                return;
            }
            ulong worn, carried;
            bool wearing = record.equip.TryGetValue(slot, out worn);
            bool carrying = record.bag.TryGetValue(location, out carried);
            if (!wearing && !carrying || carrying && !record.Fits(record.Find(carried), slot))
            {
                return;
            }
            Put(record.equip, slot, carrying ? carried : 0);
            if (location != 0)
            {
                Put(record.bag, location, wearing ? worn : 0);
                SendSlots(47, record.bag, location);
            }
            SendSlots(51, record.equip, slot);
            if (slot == WeaponSlot)
            {
                SendAttrs();
            }
        }

        /// <summary>
        /// 54: the current weapon and a charged one in slot 9 or 10 change places.
        /// </summary>
        private void ReplaceWeapon(int slot, int other)
        {
            ulong next, current;
            if (record == null || slot != WeaponSlot || (other != 9 && other != 10)
                || !record.equip.TryGetValue(other, out next) || record.Find(next).energy == 0)
            {
                return;
            }
            bool had = record.equip.TryGetValue(slot, out current);
            Put(record.equip, slot, next);
            Put(record.equip, other, had ? current : 0);
            SendSlots(51, record.equip, slot, other);
            SendAttrs();
        }

        /// <summary>
        /// 39 (a bag slot) and 42 (an equipment slot): the item there is thrown away.
        /// </summary>
        private void Drop(bool equipped, int slot)
        {
            ulong key;
            if (record != null && (equipped ? record.equip : record.bag).TryGetValue(slot, out key))
            {
                Discard(record.Find(key));
            }
        }

        /// <summary>
        /// 105: a stored item is thrown away.
        /// </summary>
        private void Delete(ulong key)
        {
            Item item = record != null ? record.Find(key) : null;
            if (item != null && record.InStorage(item))
            {
                Discard(item);
            }
        }

        /// <summary>
        /// 106 (bag), 109 (equipment), 110 (storage): the item, found by its key, goes for the price its
        /// item row names.
        /// </summary>
        private void Sell(ulong key)
        {
            Item item = record != null ? record.Find(key) : null;
            if (item == null)
            {
                return;
            }
            Discard(item);
            record.gold += Conf.Int("item", item.itemId, "price");
            Send(152, new Writer().Int(record.gold));
        }

        /// <summary>
        /// 107: the item in that bag slot (or equipment slot) goes into storage.
        /// </summary>
        private void Store(bool fromBag, int slot, ulong key)
        {
            if (record == null)
            {
                return;
            }
            SortedDictionary<int, ulong> slots = fromBag ? record.bag : record.equip;
            ulong held;
            if (!slots.TryGetValue(slot, out held) || held != key)
            {
                return;
            }
            slots.Remove(slot);
            SendSlots(fromBag ? (ushort)47 : (ushort)51, slots, slot);
            if (!fromBag && slot == WeaponSlot)
            {
                SendAttrs();
            }
            Send(107, new Writer().ULong(key));
        }

        /// <summary>
        /// 108: a stored item goes into the first empty bag slot; with the bag full it stays.
        /// </summary>
        private void Unstore(ulong key)
        {
            if (BagAdd(key))
            {
                Send(108, new Writer().ULong(key));
            }
        }

        /// <summary>
        /// The item leaves the record: the slot that held it is sent empty, then 105.
        /// </summary>
        private void Discard(Item item)
        {
            record.items.Remove(item);
            int location = Record.Vacate(record.bag, item.key);
            int slot = Record.Vacate(record.equip, item.key);
            if (location != 0)
            {
                SendSlots(47, record.bag, location);
            }
            if (slot != 0)
            {
                SendSlots(51, record.equip, slot);
            }
            if (slot == WeaponSlot)
            {
                SendAttrs();
            }
            Send(105, new Writer().ULong(item.key));
        }

        /// <summary>
        /// A new item of the record (104), in the first empty bag slot (47); with the bag full it is
        /// kept in storage.
        /// </summary>
        private Item Give(int itemId)
        {
            Item item = world.NewItem(record, itemId);
            Writer w = new Writer();
            WriteItem(w, item);
            Send(104, w);
            int location = record.FreeBagSlot();
            if (location != 0)
            {
                record.bag[location] = item.key;
                SendSlots(47, record.bag, location);
            }
            return item;
        }

        private static void Put(SortedDictionary<int, ulong> slots, int slot, ulong key)
        {
            if (key == 0)
            {
                slots.Remove(slot);
            }
            else
            {
                slots[slot] = key;
            }
        }

        /// <summary>
        /// 47 (bag) or 51 (equipment) with these slots as MPsBagItemInfo (location, key, item id); an
        /// empty slot goes as key 0, which the client clears.
        /// </summary>
        private void SendSlots(ushort id, SortedDictionary<int, ulong> slots, params int[] at)
        {
            Writer w = new Writer().Int(at.Length);
            foreach (int slot in at)
            {
                ulong key;
                slots.TryGetValue(slot, out key);
                w.Int(slot).ULong(key).Int(key != 0 ? record.Find(key).itemId : 0);
            }
            Send(id, w);
        }

        /// <summary>
        /// The attribute list (count, then key and value; keys are the client's HeroAttr numbers):
        /// by level as Resources/conf/attr.json rows 901.. give them, the damage from the attr row of
        /// the current weapon (without one, of the spare weapon).
        /// </summary>
        private void WriteAttrs(Writer w)
        {
            int[,] attrs = Attrs();
            w.Int(attrs.GetLength(0));
            for (int i = 0; i < attrs.GetLength(0); i++)
            {
                w.Int(attrs[i, 0]).Int(attrs[i, 1]);
            }
        }

        private int[,] Attrs()
        {
            int lv = record.lv;
            ulong key;
            int weapon = record.equip.TryGetValue(WeaponSlot, out key) ? record.Find(key).itemId : World.SpareWeaponId;
            JsonElement damage = Conf.Row("attr", Conf.Int("item", weapon, "attr_id"));
            return new int[,]
            {
                { 1, 100 + 10 * lv }, { 3, 10 + lv }, { 4, 10 + lv }, { 5, 10 + lv }, { 6, 10 + lv },
                { 7, 10 + lv }, { 8, lv }, { 9, damage.GetProperty("min").GetInt32() }, { 10, damage.GetProperty("max").GetInt32() },
            };
        }

        // 36 with the attributes; a run's maximum hp follows them (a level-up's).
        private void SendAttrs()
        {
            maxHp = Attr(1);
            Writer w = new Writer();
            WriteAttrs(w);
            Send(36, w);
        }
    }
}
