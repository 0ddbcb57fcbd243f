// Part of the game-server stand-in: the match rooms. A room gathers up to RoomSize players: those who
// asked for the same level at random, or a player and the friend who accepted the invitation. Its key is
// the match key of 175, 173 and 174; it lives until its players have left it or gone into its dungeon.
using System.Collections.Generic;

namespace GameServer
{
    public class MatchRoom
    {
        public int key;
        public int level;
        /// <summary>
        /// The client's DungeonType of the run it makes: 2 multiple, 4 rank multiple.
        /// </summary>
        public int mode;
        /// <summary>
        /// Open to anyone who asks for its level at random; a friend's room is not.
        /// </summary>
        public bool random;
        public readonly List<Session> players = new List<Session>();
        public readonly HashSet<Session> ready = new HashSet<Session>();
    }

    /// <summary>
    /// A team invitation a player sent and the friend has not answered yet.
    /// </summary>
    public class Invitation
    {
        public int friendKey;
        public int level;
        public int type;
    }

    public partial class DungeonRun
    {
        /// <summary>
        /// The damage each player (by key) did in the run to elite monsters (new_monster type 2) and to
        /// the others; a boss dungeon goes on with the table of the run it came from.
        /// </summary>
        public SortedDictionary<int, int[]> damage = new SortedDictionary<int, int[]>();

        public int[] Damage(int playerKey)
        {
            int[] done;
            if (!damage.TryGetValue(playerKey, out done))
            {
                damage[playerKey] = done = new int[2];
            }
            return done;
        }
    }

    public partial class World
    {
        public const int RoomSize = 2;
        public readonly List<MatchRoom> rooms = new List<MatchRoom>();
        private int nextMatchKey = 1;

        public MatchRoom NewRoom(int level, int mode, bool random)
        {
            MatchRoom room = new MatchRoom { key = nextMatchKey++, level = level, mode = mode, random = random };
            rooms.Add(room);
            return room;
        }
    }
}
