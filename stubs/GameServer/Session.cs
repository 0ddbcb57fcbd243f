// Part of the game-server stand-in: one client connection. Reads client frames (int length, int
// id, body; the length counts id and body) and answers with server frames (int length, ushort id,
// body). Each answer's fields are in the order the client's MPt*.Parse reads them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;

namespace GameServer
{
    public partial class Session
    {
        private readonly TcpClient client;
        private readonly World world;
        private NetworkStream stream;
        private readonly Random random = new Random();

        private string accountName;
        private Account account;
        private Record record;

        private const int TownId = 1;

        public Session(TcpClient client, World world)
        {
            this.client = client;
            this.world = world;
        }

        public void Run()
        {
            stream = client.GetStream();
            lock (world.sync)
            {
                world.sessions.Add(this);
            }
            byte[] header = new byte[8];
            try
            {
                while (true)
                {
                    stream.ReadExactly(header, 0, header.Length);
                    int length = BitConverter.ToInt32(header, 0);
                    int id = BitConverter.ToInt32(header, 4);
                    byte[] body = new byte[length - 4];
                    stream.ReadExactly(body, 0, body.Length);
                    lock (world.sync)
                    {
                        Handle(id, new Reader(body));
                    }
                }
            }
            catch (Exception e)
            {
                // The client closed the connection (or sent what cannot be read); this connection ends.
                if (!(e is EndOfStreamException || e is IOException))
                {
                    Console.WriteLine("connection closed: " + e.Message);
                }
            }
            lock (world.sync)
            {
                world.sessions.Remove(this);
                LeaveRun();
                LeaveRoom();
            }
            client.Close();
        }

        private void Send(ushort id, Writer body)
        {
            byte[] frame = body.Frame(id);
            stream.Write(frame, 0, frame.Length);
        }

        private void Handle(int id, Reader r)
        {
            switch (id)
            {
                case 29: Login(r.String(), r.String()); break;
                case 32: CreateRecord(r.Int(), r.Int()); break;
                case 33: DeleteRecord(r.Int()); break;
                case 34: StartRecord(r.Int()); break;
                case 20: ChangeDungeon(r.Int()); break;
                case 161: EnterLevel(r.Int()); break;
                case 162: EnterWithKey(r.Int(), r.Int()); break;
                case 18: SendDungeonInfo(); break;
                case 19: Generated(r); break;
                case 26: SendMonsters(); break;
                case 27: SendPlayers(); break;
                case 2: Moved(r.Float(), r.Float()); break;
                case 3: Shot(r.Short(), r.Short()); break;
                case 4: HurtMonster(r.Int()); break;
                case 13: case 343: Hurt(r.Int(), r.UShort()); break;
                case 21: Spotted(r.Int()); break;
                case 28: for (int n = r.Int(); n > 0; n--) { Spotted(r.Int()); r.Float(); } break;
                case 74: CircleTouched(r.Int(), r.Int(), r.Float(), r.Float()); break;
                case 76: CircleState(r.Int()); break;
                case 38: Pick(r.Int()); break;
                case 50: UsePotion(r.Int()); break;
                case 151: CollectCoins(); break;
                case 91: ChargeWeapon(); break;
                case 153: ClaimSkillStone(); break;
                case 301: OpenTreasure(r.Int(), r.Float(), r.Float()); break;
                case 70: SkillHit(r); break;
                case 71: SkillBegin(71, r); break;
                case 72: HurtMonster(r.Int()); break;
                case 73: SkillBegin(73, r); break;
                case 163: ExitSingleDungeon(); break;
                case 310: TaskInit(); break;
                case 900: GmCommand(r.String(), r.IntList()); break;
                case 40: Equip(r.Int(), r.Int()); break;
                case 54: ReplaceWeapon(r.Int(), r.Int()); break;
                case 39: Drop(false, r.Int()); break;
                case 42: Drop(true, r.Int()); break;
                case 105: Delete(r.ULong()); break;
                case 106: case 109: case 110: Sell(r.ULong()); break;
                case 107: Store(r.Bool(), r.UShort(), r.ULong()); break;
                case 108: Unstore(r.ULong()); break;
                case 311: TaskUpdate(r.Int(), r.Int()); break;
                case 312: TaskFinish(r.Int()); break;
                case 313: TaskItemFinish(r); break;
                case 330: chatOn = true; break;
                case 331: chatOn = false; break;
                case 332: ChatSend(r.Int()); break;
                case 341: RankGet(r.Int()); break;
                case 342: RankTime(r.Int(), r.Float()); break;
                case 345: RankPairGet(); break;
                case 346: RankPairTime(r); break;
                case 360: FriendsInit(); break;
                case 361: FriendDelete(r.Int()); break;
                case 363: FriendAgree(r.Int()); break;
                case 364: FriendDecline(r.Int()); break;
                case 365: FriendAsk(r.Int()); break;
                case 366: FriendSearch(r.Int()); break;
                case 368: RecentMatchDelete(r.Int()); break;
                case 410: MallBuy(r.Int()); break;
                case 401: BlackMarketDraw(r.Int()); break;
                case 80: WearCostumes(r.IntList()); break;
                case 102: Enhance(r.ULong()); break;
                case 103: Evolve(r.ULong()); break;
                case 44: ChangeLocation(r.Int(), r.Int()); break;
                case 121: Dock(r.ULong()); break;
                case 122: Collect(r.ULong()); break;
                case 123: BagAdd(r.ULong()); break;
                case 171: MatchStart(r.UShort()); break;
                case 160: break; // the room's level again: its 160 goes out when all are ready
                case 173: MatchReady(r.Int()); break;
                case 174: MatchCancel(r); break;
                case 176: FriendMatchAsk(r.Int(), r.Int(), r.Int()); break;
                case 177: FriendMatchAgree(r.Int(), r.Int(), r.Int()); break;
                case 178: FriendMatchDisagree(r.Int()); break;
                case 300: SendStatistic(); break;
                case 340: RankEnter(r.Int()); break;
                case 997: Send(997, new Writer().UInt((uint)Now())); break;
                case 999: Send(999, new Writer()); break;
                default: Console.WriteLine("no answer for message " + id); break;
            }
        }

        /// <summary>
        /// Known name with another password: 998 with the reason. Otherwise the role high levels
        /// and the record list go first, because the client's 29 handler reads them at once.
        /// </summary>
        private void Login(string name, string password)
        {
            Account found = world.Login(name, password);
            if (found == null)
            {
                Send(998, new Writer().String("密码错误"));
                return;
            }
            accountName = name;
            account = found;
            record = null;
            SendRoleUnlock();
            SendRecords();
            Send(29, new Writer().Short(account.key));
        }

        /// <summary>
        /// The client closes its windows after asking, so the new record is started at once.
        /// </summary>
        private void CreateRecord(int recordId, int roleId)
        {
            if (account == null)
            {
                return;
            }
            Record created = world.CreateRecord(account, recordId, roleId);
            Send(32, new Writer());
            SendRecords();
            Start(created);
        }

        private void DeleteRecord(int recordId)
        {
            if (account == null)
            {
                return;
            }
            account.records.Remove(recordId);
            SendRecords();
        }

        private void StartRecord(int recordId)
        {
            Record found;
            if (account != null && account.records.TryGetValue(recordId, out found))
            {
                Start(found);
            }
        }

        /// <summary>
        /// The init messages (player, items, bag, equipment, currency, repair dock, role high levels,
        /// best rank dungeon level), then 161 with the town, which the client enters through
        /// MSceneManager.EnterDungeon.
        /// </summary>
        private void Start(Record started)
        {
            record = started;
            SendPlayerInit();
            SendItems();
            SendBagItems(46, record.bag);
            SendBagItems(51, record.equip);
            SendPurse();
            SendPotions();
            SendDock();
            SendRoleUnlock();
            SendRankBest();
            Send(161, new Writer().Int(TownId).Int(TownId));
        }

        private void SendRecords()
        {
            Writer w = new Writer().Int(account.records.Count);
            foreach (Record rec in account.records.Values)
            {
                w.Int(rec.recordId).Int(rec.roleId).Int(rec.lv).Int(rec.exp).Int(rec.costumes.Count);
                foreach (int c in rec.costumes)
                {
                    w.Int(c);
                }
            }
            Send(35, w);
        }

        private void SendRoleUnlock()
        {
            Writer w = new Writer();
            for (int role = 1; role <= 5; role++)
            {
                w.UShort(account.highLevels[role]);
            }
            Send(351, w);
        }

        /// <summary>
        /// 1: key, HP, position, level, exp, role, the attributes (Session.Bag.cs), worn and
        /// unlocked costumes (Session.Costume.cs), name and the town.
        /// </summary>
        private void SendPlayerInit()
        {
            Writer w = new Writer().UShort((ushort)account.key).UShort((ushort)Attrs()[0, 1]).Short(0).Short(0)
                .Int(record.lv).Int(record.exp).Int(record.roleId);
            WriteAttrs(w);
            WriteInts(w, record.costumes);
            WriteInts(w, record.unlocked);
            w.String(accountName).Int(TownId);
            Send(1, w);
        }

        private static void WriteInts(Writer w, List<int> list)
        {
            w.Int(list.Count);
            foreach (int v in list)
            {
                w.Int(v);
            }
        }

        private void SendItems()
        {
            Writer w = new Writer().Int(record.items.Count);
            foreach (Item item in record.items)
            {
                WriteItem(w, item);
            }
            Send(101, w);
        }

        /// <summary>
        /// MPsItemInfo: key, item id, type, stored flag, quality, star, level, a reserved field, energy.
        /// </summary>
        private static void WriteItem(Writer w, Item item)
        {
            w.ULong(item.key).Int(item.itemId).UShort(item.type).UShort(0).UShort(item.quality)
                .UShort(item.star).UShort(item.lv).UShort(0).UShort(item.energy);
        }

        /// <summary>
        /// 46 (bag, by location) and 51 (equipment, by EquipType) share MPsBagItemInfo: location, key, item id.
        /// </summary>
        private void SendBagItems(ushort id, SortedDictionary<int, ulong> slots)
        {
            Writer w = new Writer().Int(slots.Count);
            foreach (KeyValuePair<int, ulong> slot in slots)
            {
                w.Int(slot.Key).ULong(slot.Value).Int(record.Find(slot.Value).itemId);
            }
            Send(id, w);
        }

        /// <summary>
        /// 20: key, id, type (0 town), level, position, seed. Another key is a dungeon run's
        /// (Session.Dungeon.cs).
        /// </summary>
        private void ChangeDungeon(int dungeon)
        {
            if (record == null)
            {
                return;
            }
            if (dungeon != TownId)
            {
                EnterRun(dungeon);
                return;
            }
            LeaveRun();
            dungeonId = dungeon;
            Send(20, new Writer().Int(dungeon).Int(dungeon).UShort(0).UShort(0).Float(0f).Float(0f).Int(random.Next()));
        }
    }
}
