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
        public int diamond;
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

        // Item types as the client's ItemType numbers them.
        private const ushort TypeWeapon = 101;
        private const ushort TypeExclusive = 102;
        // Equipment slots as the client's EquipType numbers them.
        private static readonly int[] ExclusiveSlots = { 2, 7, 8 };
        // The weapon every role may carry; it starts in bag slot 1.
        private const int SpareWeaponId = 11000;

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
        /// A record of the role in the slot, replacing what the slot held. It starts with the
        /// role's weapon and three skills equipped (ids as in Resources/conf: weapon 11000+role,
        /// skills 12000+role*10+1..3), the spare weapon in the bag and tasks 1-3 open.
        /// </summary>
        public Record CreateRecord(Account account, int recordId, int roleId)
        {
            Record record = new Record { recordId = recordId, roleId = roleId };
            record.equip[1] = NewItem(record, 11000 + roleId, TypeWeapon).key;
            for (int k = 0; k < ExclusiveSlots.Length; k++)
            {
                record.equip[ExclusiveSlots[k]] = NewItem(record, 12000 + roleId * 10 + k + 1, TypeExclusive).key;
            }
            record.bag[1] = NewItem(record, SpareWeaponId, TypeWeapon).key;
            for (int t = 1; t <= 3; t++)
            {
                record.tasks[t] = new int[Tasks[t].counts.Length];
            }
            account.records[recordId] = record;
            if (roleId > 0 && roleId < account.highLevels.Length && account.highLevels[roleId] < record.lv)
            {
                account.highLevels[roleId] = (ushort)record.lv;
            }
            return record;
        }

        private Item NewItem(Record record, int itemId, ushort type)
        {
            Item item = new Item { key = nextItemKey++, itemId = itemId, type = type };
            if (type == TypeWeapon)
            {
                item.energy = 100;
            }
            record.items.Add(item);
            return item;
        }
    }
}
