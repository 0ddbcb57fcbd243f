// Part of the game-server stand-in: the dungeon runs. A run is one instance of a fight dungeon with its
// own key, map seed, the players in it and its monsters (keys, config ids, hp, places); it lives until
// its last player leaves. A timer moves and fires the monsters that have spotted a player.
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    public class Monster
    {
        public int key;
        public int id;
        public int hp;
        public int maxHp;
        public float x, y;
        /// <summary>
        /// The player it chases and shoots at, once it has spotted one.
        /// </summary>
        public Session target;
        public float reload;
    }

    public partial class DungeonRun
    {
        public int key;
        public int dungeonId;
        public int level;
        public int seed;
        /// <summary>
        /// As MPtPlayerChangeDungeon counts it: 1 a fight dungeon, 2 a boss dungeon.
        /// </summary>
        public ushort type;
        /// <summary>
        /// The client's DungeonType: 1 single, 2 multiple, 3 rank, 4 rank multiple.
        /// </summary>
        public int mode;
        public readonly List<Session> players = new List<Session>();
        public readonly SortedDictionary<int, Monster> monsters = new SortedDictionary<int, Monster>();
        public bool generated;
        public readonly HashSet<int> circles = new HashSet<int>();
        /// <summary>
        /// The experience of the monsters killed: the boss progress.
        /// </summary>
        public int progress;
        /// <summary>
        /// The boss dungeon the players are summoned to once the progress is full.
        /// </summary>
        public DungeonRun boss;
    }

    public partial class World
    {
        // Monster movement and fire, per second and per shot.
        public const float TickSeconds = 0.2f;
        private const float MonsterSpeed = 1.5f;
        private const float KeepDistance = 3f;
        private const float ShootRange = 6f;
        private const float ReloadSeconds = 3f;

        private readonly Dictionary<int, DungeonRun> runs = new Dictionary<int, DungeonRun>();
        private int nextRunKey = 1001;
        private int nextMonsterKey = 1;
        private readonly Random random = new Random();
        private Timer timer;

        public DungeonRun NewRun(int dungeonId, int level, ushort type, int mode)
        {
            // The map's seed is the run's key: the first run after a start always gets the same map.
            DungeonRun run = new DungeonRun { key = nextRunKey, dungeonId = dungeonId, level = level, type = type, mode = mode, seed = nextRunKey++ };
            runs[run.key] = run;
            return run;
        }

        public DungeonRun FindRun(int key)
        {
            DungeonRun run;
            runs.TryGetValue(key, out run);
            return run;
        }

        /// <summary>
        /// A run its last player left is forgotten.
        /// </summary>
        public void Left(DungeonRun run)
        {
            if (run.players.Count == 0)
            {
                runs.Remove(run.key);
            }
        }

        /// <summary>
        /// A monster of that new_monster row, with the row's hp.
        /// </summary>
        public Monster Spawn(DungeonRun run, int id, float x, float y)
        {
            int hp = Conf.Int("new_monster", id, "hp");
            Monster monster = new Monster { key = nextMonsterKey++, id = id, hp = hp, maxHp = hp, x = x, y = y, reload = ReloadSeconds };
            run.monsters[monster.key] = monster;
            return monster;
        }

        /// <summary>
        /// The first new_monster row of that type (1 normal, 2 boss).
        /// </summary>
        public static int MonsterOfType(int type)
        {
            return Conf.Ids("new_monster", row => row.GetProperty("type").GetInt32() == type)[0];
        }

        public float Spread()
        {
            return (float)(random.NextDouble() * 2 - 1);
        }

        public void StartTimer()
        {
            timer = new Timer(_ => { lock (sync) { Tick(TickSeconds); } }, null, 0, (int)(TickSeconds * 1000));
        }

        public void StopTimer()
        {
            timer.Dispose();
        }

        /// <summary>
        /// Each monster that has a living target walks toward it up to KeepDistance and shoots at it
        /// when in range and reloaded.
        /// </summary>
        public void Tick(float seconds)
        {
            foreach (DungeonRun run in new List<DungeonRun>(runs.Values))
            {
                var moved = new List<Monster>();
                foreach (Monster m in run.monsters.Values)
                {
                    if (m.target == null || !run.players.Contains(m.target) || !m.target.Alive)
                    {
                        m.target = null;
                        continue;
                    }
                    float dx = m.target.X - m.x, dy = m.target.Y - m.y;
                    float distance = (float)Math.Sqrt(dx * dx + dy * dy);
                    if (distance > KeepDistance)
                    {
                        float step = Math.Min(MonsterSpeed * seconds, distance - KeepDistance);
                        m.x += dx / distance * step;
                        m.y += dy / distance * step;
                        moved.Add(m);
                    }
                    m.reload -= seconds;
                    if (m.reload <= 0 && distance <= ShootRange)
                    {
                        m.reload = ReloadSeconds;
                        Session.MonsterShoots(run, m);
                    }
                }
                if (moved.Count > 0)
                {
                    Session.SyncMonsters(run, moved);
                }
            }
        }
    }
}
