// Part of the game-server stand-in: the in-memory state (accounts, their records with items, bag,
// equipment, currency and tasks). Nothing is written to disk; a restart forgets everything.
using System.Collections.Generic;

namespace GameServer
{
    public class Item
    {
        public ulong key;
        public int itemId;
        public ushort type;
        public ushort quality = 1;
        public ushort star;
        public ushort lv = 1;
        public ushort energy;
    }

    public partial class Record
    {
        public int recordId;
        public int roleId;
        public int lv = 1;
        public int exp;
        public List<int> costumes = new List<int>();
        public int gold = 100;
        public int skillPage;
        public int diamond = 50;
        public int stone;
        public List<Item> items = new List<Item>();
        public SortedDictionary<int, ulong> bag = new SortedDictionary<int, ulong>();   // location -> item key
        public SortedDictionary<int, ulong> equip = new SortedDictionary<int, ulong>(); // EquipType -> item key
        public SortedDictionary<int, int[]> tasks = new SortedDictionary<int, int[]>(); // task id -> count so far per requirement
        public int finishedTasks;

        public Item Find(ulong key)
        {
            return items.Find(i => i.key == key);
        }
    }

    public partial class Account
    {
        public string password;
        public short key;
        public SortedDictionary<int, Record> records = new SortedDictionary<int, Record>();
        /// <summary>
        /// Highest level each role (1..5) has reached on this account; kept when a record is deleted.
        /// </summary>
        public ushort[] highLevels = new ushort[6];
    }

    public partial class World
    {
        public readonly object sync = new object();
        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private short nextKey = 1;
        private ulong nextItemKey = 1;

        // The equipment slots (the client's EquipType) of a class's first items, and the fields of its
        // Resources/conf/hero.json row that name them.
        private static readonly int[] StartSlots = { 1, 2, 7, 8 };
        private static readonly string[] StartFields = { "weapon", "exclusive", "exclusive1", "exclusive2" };
        // The weapon every role may carry; it starts in bag slot 1.
        public const int SpareWeaponId = 11000;

        /// <summary>
        /// A new name makes a new account; a known name needs its password. Null means a wrong password.
        /// </summary>
        public Account Login(string name, string password)
        {
            Account account;
            if (!accounts.TryGetValue(name, out account))
            {
                account = new Account { password = password, key = nextKey++ };
                accounts[name] = account;
                return account;
            }
            return account.password == password ? account : null;
        }

        /// <summary>
        /// A record of the role in the slot, replacing what the slot held. It starts with the items
        /// its class's hero row names equipped (the weapon and three skills), the spare weapon in
        /// the bag and tasks 1-3 open.
        /// </summary>
        public Record CreateRecord(Account account, int recordId, int roleId)
        {
            Record record = new Record { recordId = recordId, roleId = roleId };
            for (int k = 0; k < StartSlots.Length; k++)
            {
                record.equip[StartSlots[k]] = NewItem(record, Conf.Int("hero", roleId, StartFields[k])).key;
            }
            record.bag[1] = NewItem(record, SpareWeaponId).key;
            for (int t = 1; t <= 3; t++)
            {
                record.tasks[t] = new int[TaskItems(t).Length];
            }
            account.records[recordId] = record;
            if (roleId > 0 && roleId < account.highLevels.Length && account.highLevels[roleId] < record.lv)
            {
                account.highLevels[roleId] = (ushort)record.lv;
            }
            return record;
        }

        /// <summary>
        /// A new item of the record, of the type Resources/conf/item.json gives it, a weapon with its
        /// full energy. It is in storage until a slot holds it.
        /// </summary>
        public Item NewItem(Record record, int itemId)
        {
            Item item = new Item { key = nextItemKey++, itemId = itemId, type = (ushort)Conf.Int("item", itemId, "type") };
            if (item.type == Record.TypeWeapon)
            {
                item.energy = (ushort)Conf.Int("item_weapon", itemId, "energy");
            }
            record.items.Add(item);
            return item;
        }
    }
}
