// Part of the game-server stand-in: the fight in a dungeon run (State.Dungeon.cs). 161 (a level) or 162
// (a dungeon key) makes a run and 20 with its key enters it; the client then asks for the map seed (18)
// and reports the areas it generated from it (19), in which the server spawns monsters (26). Hits on
// monsters (4) lower their hp and kill them for experience (31), which also fills the boss progress
// (30); the full progress summons the players to the boss dungeon (75). A player's shots go to the
// other players (3, 11). Monsters that spotted a player (28, 21) chase and shoot at it (10, 25); their
// hits (13) lower the player's hp (53) and apply the bullet's buffs (58), down to death (37). Magic
// circles (74, 76) call a wave of monsters once.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public partial class Session
    {
        private const int BossDungeonId = 2;
        // Fixed point of positions in sync messages (MPt*: short / 16).
        private const float Fixed = 16f;
        private const int ProgressConstant = 12;
        private const int RankProgressConstant = 105;
        private const int DungeonKeyType = 7;
        // Monsters in each area, and those a magic circle calls.
        private const int MonstersPerArea = 2;
        private const int WaveSize = 2;
        // How near the player's last place must be for a circle it touched, and for a monster that
        // spotted it (any collider may set off the client's triggers).
        private const float CircleReach = 2.5f;
        private const float SpotRange = 12f;

        private DungeonRun run;
        private int hp;
        private int maxHp;
        private int nextBuffIndex = 1;

        public float X { get; private set; }
        public float Y { get; private set; }
        public bool Alive { get { return hp > 0; } }

        /// <summary>
        /// 161: a run of the level's dungeon, for a player of at least the level's player_level.
        /// </summary>
        private void EnterLevel(int level)
        {
            if (record == null || !Conf.Has("level", level) || record.lv < Conf.Int("level", level, "player_level"))
            {
                Send(998, new Writer().String("等级不足"));
                return;
            }
            JsonElement dungeons = Conf.Row("level", level).GetProperty("dungeon_id");
            OpenRun(dungeons[random.Next(dungeons.GetArrayLength())].GetInt32(), level);
        }

        /// <summary>
        /// A single-player run (or of another DungeonType) of the dungeon at that level; 161 with its
        /// key and the dungeon.
        /// </summary>
        private void OpenRun(int dungeonId, int level, int mode = 1)
        {
            DungeonRun created = world.NewRun(dungeonId, level, 1, mode);
            Send(161, new Writer().Int(created.key).Int(created.dungeonId));
        }

        /// <summary>
        /// 162: a dungeon key in the record's bag (an item of type 7 whose param is the dungeon and
        /// the level) opens a run as 161 does, whatever the player's level; the client then throws
        /// the key away (39).
        /// </summary>
        private void EnterWithKey(int dungeonId, int level)
        {
            bool hasKey = record != null && record.bag.Values.Any(key =>
            {
                JsonElement item = Conf.Row("item", record.Find(key).itemId);
                JsonElement param = item.GetProperty("param");
                return item.GetProperty("type").GetInt32() == DungeonKeyType && param.GetArrayLength() == 2
                    && param[0].GetInt32() == dungeonId && param[1].GetInt32() == level;
            });
            if (!hasKey)
            {
                Send(998, new Writer().String("没有钥匙"));
                return;
            }
            OpenRun(dungeonId, level);
        }

        /// <summary>
        /// 20 with a run's key (or 2, the boss dungeon of the run the player is in): the player leaves
        /// where it was and enters that run at full hp. The answer's type is the run's DungeonType,
        /// which Player compares (its shots go out outside single runs, its hits in rank runs as 343).
        /// </summary>
        private void EnterRun(int key)
        {
            DungeonRun next = key == BossDungeonId && run != null ? run.boss : world.FindRun(key);
            if (next == null)
            {
                return;
            }
            LeaveRun();
            run = next;
            run.players.Add(this);
            dungeonId = run.key;
            maxHp = Attr(1);
            hp = maxHp;
            X = 0;
            Y = 0;
            Send(20, new Writer().Int(run.key).Int(run.dungeonId).UShort((ushort)run.mode).UShort((ushort)run.level).Float(X).Float(Y).Int(run.seed));
        }

        /// <summary>
        /// The other players of the run learn that the player left it (22).
        /// </summary>
        private void LeaveRun()
        {
            if (run == null)
            {
                return;
            }
            run.players.Remove(this);
            Broadcast(run, 22, new Writer().UShort((ushort)account.key).Int(run.key));
            world.Left(run);
            run = null;
        }

        /// <summary>
        /// 18: seed, level, dungeon type, boss dungeon or not.
        /// </summary>
        private void SendDungeonInfo()
        {
            if (run != null)
            {
                Send(18, new Writer().Int(run.seed).Int(run.level).Int(run.mode).UShort((ushort)(run.type == 2 ? 1 : 0)));
            }
        }

        /// <summary>
        /// 19: isTest, difficulty, then each area's id and position. The first report of a run spawns
        /// monsters in every area but the start (at 0, 0); a boss dungeon gets its boss by the start.
        /// </summary>
        private void Generated(Reader r)
        {
            r.Bool();
            r.UShort();
            int count = r.Int();
            if (run == null || run.generated)
            {
                return;
            }
            run.generated = true;
            var spawned = new List<Monster>();
            if (run.type == 2)
            {
                spawned.Add(world.Spawn(run, World.MonsterOfType(2), 0, 3));
            }
            for (int i = 0; i < count; i++)
            {
                r.Int();
                float x = r.Float(), y = r.Float();
                for (int n = 0; n < MonstersPerArea && run.type != 2 && (x != 0 || y != 0); n++)
                {
                    spawned.Add(world.Spawn(run, World.MonsterOfType(1), x + world.Spread(), y + world.Spread()));
                }
            }
            Broadcast(run, 26, MonsterInfos(spawned));
        }

        /// <summary>
        /// 26: count, then key, config id, hp, max hp and position of each monster.
        /// </summary>
        private static Writer MonsterInfos(ICollection<Monster> monsters)
        {
            Writer w = new Writer().Int(monsters.Count);
            foreach (Monster m in monsters)
            {
                w.Int(m.key).Int(m.id).Int(m.hp).Int(m.maxHp).Short(Pack(m.x)).Short(Pack(m.y));
            }
            return w;
        }

        private static short Pack(float v)
        {
            return (short)Math.Round(v * Fixed);
        }

        private void SendMonsters()
        {
            if (run != null)
            {
                Send(26, MonsterInfos(run.monsters.Values));
            }
        }

        /// <summary>
        /// 27: each player of the run with its hp, level, place, class, name, weapon, skills and
        /// costumes.
        /// </summary>
        private void SendPlayers()
        {
            if (run == null)
            {
                return;
            }
            Writer w = new Writer().Int(run.players.Count);
            foreach (Session p in run.players)
            {
                w.UShort((ushort)p.account.key).UShort((ushort)p.hp).UShort((ushort)p.maxHp).UShort((ushort)p.record.lv)
                    .Short(Pack(p.X)).Short(Pack(p.Y)).Short((short)p.record.roleId).String(p.accountName);
                // The weapon, then the three skills with their stars (EquipType slots).
                foreach (int slot in new[] { WeaponSlot, 2, 7, 8 })
                {
                    ulong itemKey;
                    p.record.equip.TryGetValue(slot, out itemKey);
                    Item item = p.record.Find(itemKey);
                    w.ULong(itemKey).Int(item != null ? item.itemId : 0);
                    if (slot != WeaponSlot)
                    {
                        w.UShort(item != null ? item.star : (ushort)0);
                    }
                }
                w.Int(run.key);
                WriteInts(w, p.record.costumes);
            }
            Broadcast(run, 27, w);
        }

        /// <summary>
        /// 2: the player's place; the other players of the run get it with its hp.
        /// </summary>
        private void Moved(float x, float y)
        {
            X = x;
            Y = y;
            if (run == null)
            {
                return;
            }
            ToOthers(2, new Writer().Int(1).UShort((ushort)account.key).Short(Pack(x)).Short(Pack(y)).UShort((ushort)Math.Max(hp, 0)));
        }

        private int Attr(int id)
        {
            int[,] attrs = Attrs();
            for (int i = 0; i < attrs.GetLength(0); i++)
            {
                if (attrs[i, 0] == id)
                {
                    return attrs[i, 1];
                }
            }
            return 0;
        }

        /// <summary>
        /// 3: the direction of the player's shot (x, y in 1/16), which the other players of the run
        /// see (11).
        /// </summary>
        private void Shot(short x, short y)
        {
            if (run == null)
            {
                return;
            }
            ToOthers(11, new Writer().UShort((ushort)account.key).Short(x).Short(y));
        }

        /// <summary>
        /// 28 (the monsters around the player) and 21 (a monster that has the player in range): the
        /// monster takes the player as its target.
        /// </summary>
        private void Spotted(int monsterKey)
        {
            Monster m;
            if (run != null && Alive && run.monsters.TryGetValue(monsterKey, out m) && m.target == null && Near(m.x, m.y, SpotRange))
            {
                m.target = this;
            }
        }

        /// <summary>
        /// 4: a bullet of this player hit the monster for damage between the player's min and max.
        /// A kill goes to this player as 24 (MMonsterManager raises its monster-dead callback) and to
        /// the others as 23, and leaves the monster's drops (Session.Drops.cs).
        /// </summary>
        private void HurtMonster(int monsterKey)
        {
            Monster m;
            if (run == null || !Alive || !run.monsters.TryGetValue(monsterKey, out m))
            {
                return;
            }
            int damage = random.Next(Attr(9), Attr(10) + 1);
            m.hp -= damage;
            run.Damage(account.key)[Conf.Int("new_monster", m.id, "type") == 2 ? 0 : 1] += damage;
            m.target = m.target ?? this;
            if (m.hp > 0)
            {
                SyncMonsters(run, new[] { m });
                return;
            }
            run.monsters.Remove(m.key);
            foreach (Session p in run.players.ToArray())
            {
                p.Post(p == this ? (ushort)24 : (ushort)23, new Writer().Int(m.key));
            }
            DropLoot(m);
            int exp = Conf.Int("new_monster", m.id, "exp");
            GainExp(exp);
            if (run.type == 1)
            {
                Progress(exp);
            }
        }

        /// <summary>
        /// Experience of the record's level counts toward the next one (exp table); 31 with the new
        /// experience, the gain and the levels gained, and 36 with the new level's attributes.
        /// </summary>
        private void GainExp(int gain)
        {
            int levels = 0;
            record.exp += gain;
            while (Conf.Has("exp", record.lv + levels) && record.exp >= Conf.Int("exp", record.lv + levels, "exp"))
            {
                record.exp -= Conf.Int("exp", record.lv + levels, "exp");
                levels++;
            }
            record.lv += levels;
            if (record.roleId < account.highLevels.Length && account.highLevels[record.roleId] < record.lv)
            {
                account.highLevels[record.roleId] = (ushort)record.lv;
            }
            Send(31, new Writer().Int(record.exp).Int(gain).Int(levels));
            if (levels > 0)
            {
                SendAttrs();
            }
        }

        /// <summary>
        /// 30: a kill's experience adds to the boss progress, up to constant 12; when it is full the
        /// boss dungeon is made and 75 summons the players to it.
        /// </summary>
        private void Progress(int exp)
        {
            int full = (int)Conf.Constant(run.mode >= RankMode ? RankProgressConstant : ProgressConstant);
            run.progress = Math.Min(run.progress + exp, full);
            Broadcast(run, 30, new Writer().Int(run.progress));
            if (run.progress >= full && run.boss == null)
            {
                run.boss = world.NewRun(BossDungeonId, run.level, 2, run.mode);
                run.boss.damage = run.damage;
                Broadcast(run, 75, new Writer().Int(run.boss.key).Int(0));
            }
        }

        /// <summary>
        /// 13: a bullet of that monster (config id, 1-based bullet) hit the player: 53 with the
        /// bullet's damage, 58 for each of its buffs that comes up (pr in percent), 37 to the run
        /// when the hp is gone.
        /// </summary>
        private void Hurt(int monsterId, int bulletIndex)
        {
            if (run == null || !Alive || !Conf.Has("new_monster", monsterId))
            {
                return;
            }
            JsonElement row = Conf.Row("new_monster", monsterId);
            if (bulletIndex < 1 || bulletIndex > row.GetProperty("bullet_damage").GetArrayLength())
            {
                return;
            }
            int damage = Math.Min(row.GetProperty("bullet_damage")[bulletIndex - 1].GetInt32(), hp);
            hp -= damage;
            Send(53, new Writer().Int(-damage));
            foreach (JsonElement buff in row.GetProperty("bullet_buff")[bulletIndex - 1].EnumerateArray())
            {
                if (random.Next(100) < buff.GetProperty("pr").GetInt32())
                {
                    Send(58, new Writer().Int(account.key).Int(nextBuffIndex++).Int(buff.GetProperty("prize_id").GetInt32()).Int(0));
                }
            }
            if (!Alive)
            {
                Broadcast(run, 37, new Writer().Int(account.key));
            }
        }

        /// <summary>
        /// 74: the first touch of a circle unlocks it for the run (74 with its id, 94) and calls a
        /// wave of monsters around it.
        /// </summary>
        private void CircleTouched(int monsterAreaId, int circleId, float x, float y)
        {
            if (run == null || !Near(x, y, CircleReach) || !run.circles.Add(circleId))
            {
                return;
            }
            Broadcast(run, 74, new Writer().Int(circleId));
            Broadcast(run, 94, new Writer());
            var wave = new List<Monster>();
            for (int i = 0; i < WaveSize; i++)
            {
                wave.Add(world.Spawn(run, World.MonsterOfType(1), x + world.Spread() * 2, y + world.Spread() * 2));
            }
            Broadcast(run, 26, MonsterInfos(wave));
        }

        /// <summary>
        /// 76: whether the circle is unlocked in this run.
        /// </summary>
        private void CircleState(int circleId)
        {
            if (run != null)
            {
                Send(76, new Writer().Int(run.circles.Contains(circleId) ? 1 : 0).Int(circleId));
            }
        }

        private bool Near(float x, float y, float range)
        {
            return (X - x) * (X - x) + (Y - y) * (Y - y) <= range * range;
        }

        /// <summary>
        /// 10: count, then each monster's key, place and hp.
        /// </summary>
        public static void SyncMonsters(DungeonRun run, ICollection<Monster> monsters)
        {
            Writer w = new Writer().Int(monsters.Count);
            foreach (Monster m in monsters)
            {
                w.Int(m.key).Short(Pack(m.x)).Short(Pack(m.y)).Int(m.hp);
            }
            Broadcast(run, 10, w);
        }

        /// <summary>
        /// 25: the monster fires its first bullet at its target's place.
        /// </summary>
        public static void MonsterShoots(DungeonRun run, Monster m)
        {
            Writer w = new Writer().Int(1).Int(m.key).Short(Pack(m.x)).Short(Pack(m.y)).Int(m.hp)
                .Short(Pack(m.target.X)).Short(Pack(m.target.Y)).Byte(1);
            Broadcast(run, 25, w);
        }

        private void ToOthers(ushort id, Writer body)
        {
            foreach (Session p in run.players.ToArray())
            {
                if (p != this)
                {
                    p.Post(id, body);
                }
            }
        }

        private static void Broadcast(DungeonRun run, ushort id, Writer body)
        {
            foreach (Session p in run.players.ToArray())
            {
                p.Post(id, body);
            }
        }

        /// <summary>
        /// A send from another player's message or the timer; a closed connection is left to its
        /// own thread.
        /// </summary>
        private void Post(ushort id, Writer body)
        {
            try
            {
                Send(id, body);
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
