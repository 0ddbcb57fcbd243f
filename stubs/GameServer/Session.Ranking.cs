// Part of the game-server stand-in: the rank dungeons (340) and their boards (341-346). Each rank
// dungeon time a player sends (342 alone, 346 for a pair) is kept when it beats that player's (or
// pair's) entry of the class; the boards list the entries, the best first.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public class RankEntry
    {
        public Account a, b; // b: the partner of a pair entry
        public int roleA, roleB;
        public int level;
        public float time;
        public int date;

        // A higher level, or the same level in less time.
        public bool Beats(RankEntry other)
        {
            return level > other.level || level == other.level && time < other.time;
        }
    }

    public partial class Record
    {
        public int rankLevel;
        public float rankTime;
    }

    public partial class World
    {
        public readonly List<RankEntry> ranks = new List<RankEntry>();
        public readonly List<RankEntry> pairRanks = new List<RankEntry>();
    }

    public partial class Session
    {
        private const int RankUnlockConstant = 60;
        private const int RankMode = 3;

        /// <summary>
        /// 340: a rank dungeon run of that level, for a player of the rank dungeons' level (constant
        /// 60) who has reached the level before it; 161 with its key, as for a single level.
        /// </summary>
        private void RankEnter(int level)
        {
            if (record == null || record.lv < (int)Conf.Constant(RankUnlockConstant) || level < 1 || level > record.rankLevel + 1)
            {
                Send(998, new Writer().String("秘境等级未解锁"));
                return;
            }
            OpenRun(RankDungeon(), level, RankMode);
        }

        /// <summary>
        /// A fight dungeon (not the boss dungeon) with rank monster areas (dungeon.json), at random.
        /// </summary>
        private int RankDungeon()
        {
            List<int> dungeons = Conf.Ids("dungeon", row => row.GetProperty("rank_monster_area_ids").GetArrayLength() > 0);
            dungeons.Remove(BossDungeonId);
            return dungeons[random.Next(dungeons.Count)];
        }

        private void RankTime(int level, float time)
        {
            if (record == null)
            {
                return;
            }
            Keep(world.ranks, new RankEntry { a = account, roleA = record.roleId, level = level, time = time, date = Now() },
                e => e.a == account && e.roleA == record.roleId);
            if (level > record.rankLevel || level == record.rankLevel && (record.rankTime == 0 || time < record.rankTime))
            {
                record.rankLevel = level;
                record.rankTime = time;
            }
            SendRankBest();
        }

        /// <summary>
        /// 346: the partner's key, name, role, then level and time.
        /// </summary>
        private void RankPairTime(Reader r)
        {
            Account other = world.FindAccount(r.Int());
            r.String();
            int otherRole = r.Int();
            int level = r.Int();
            float time = r.Float();
            if (record == null || other == null)
            {
                return;
            }
            Keep(world.pairRanks, new RankEntry { a = account, roleA = record.roleId, b = other, roleB = otherRole, level = level, time = time, date = Now() },
                e => e.a == account && e.b == other || e.a == other && e.b == account);
        }

        private static void Keep(List<RankEntry> board, RankEntry entry, Predicate<RankEntry> same)
        {
            RankEntry old = board.Find(same);
            if (old == null || entry.Beats(old))
            {
                board.Remove(old);
                board.Add(entry);
            }
        }

        private static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        private static IEnumerable<RankEntry> Best(IEnumerable<RankEntry> entries)
        {
            return entries.OrderByDescending(e => e.level).ThenBy(e => e.time).ThenBy(e => e.date);
        }

        private void RankGet(int role)
        {
            List<RankEntry> board = Best(world.ranks.Where(e => e.roleA == role)).ToList();
            Writer w = new Writer().Int(board.Count);
            foreach (RankEntry e in board)
            {
                w.Int(e.a.key).String(world.NameOf(e.a)).UShort((ushort)e.roleA).Int(e.level).Float(e.time).Int(e.date);
            }
            Send(341, w);
        }

        private void RankPairGet()
        {
            List<RankEntry> board = Best(world.pairRanks).ToList();
            Writer w = new Writer().Int(board.Count);
            foreach (RankEntry e in board)
            {
                w.Int(e.a.key).String(world.NameOf(e.a)).UShort((ushort)e.roleA)
                    .Int(e.b.key).String(world.NameOf(e.b)).UShort((ushort)e.roleB)
                    .Int(e.level).Float(e.time).Int(e.date);
            }
            Send(345, w);
        }

        // 344: the record's best rank dungeon level and its time.
        private void SendRankBest()
        {
            Send(344, new Writer().Int(record.rankLevel).Float(record.rankTime));
        }
    }
}
