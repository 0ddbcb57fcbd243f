// Part of the game-server stand-in: friends (360-368). Friends, requests and recent matches belong
// to the account; the player key is the account's key. A change that concerns another player who is
// online reaches that player as 367 (a new or changed entry) or 361 (an entry removed).
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        public SortedSet<int> friends = new SortedSet<int>();
        public SortedSet<int> applications = new SortedSet<int>(); // players who asked this one
        /// <summary>
        /// Players met in multiplayer dungeons, the latest last; the multiplayer work adds to it
        /// through World.AddRecentMatch.
        /// </summary>
        public List<int> recentMatches = new List<int>();
    }

    public partial class World
    {
        public readonly List<Session> sessions = new List<Session>();

        // FriendType and FriendStatus as the client numbers them.
        public const int Friend = 1, Application = 2, Search = 3, RecentMatch = 4;
        public const int Offline = 1, Online = 2;

        public Account FindAccount(int key)
        {
            foreach (Account account in accounts.Values)
            {
                if (account.key == key)
                {
                    return account;
                }
            }
            return null;
        }

        /// <summary>
        /// Two players who met in a multiplayer dungeon see each other in their recent lists.
        /// </summary>
        public void AddRecentMatch(Account a, Account b)
        {
            a.recentMatches.Remove(b.key);
            a.recentMatches.Add(b.key);
            b.recentMatches.Remove(a.key);
            b.recentMatches.Add(a.key);
        }

        public string NameOf(Account account)
        {
            foreach (KeyValuePair<string, Account> named in accounts)
            {
                if (named.Value == account)
                {
                    return named.Key;
                }
            }
            return null;
        }
    }

    public partial class Session
    {
        private void FriendsInit()
        {
            if (account == null)
            {
                return;
            }
            var units = new List<KeyValuePair<int, int>>();
            foreach (int key in account.friends) units.Add(new KeyValuePair<int, int>(key, World.Friend));
            foreach (int key in account.applications) units.Add(new KeyValuePair<int, int>(key, World.Application));
            foreach (int key in account.recentMatches) units.Add(new KeyValuePair<int, int>(key, World.RecentMatch));
            Writer w = new Writer().Int(units.Count);
            foreach (KeyValuePair<int, int> unit in units)
            {
                WriteFriend(w, world.FindAccount(unit.Key), unit.Value);
            }
            Send(360, w);
        }

        /// <summary>
        /// 366: 1 and the player as a Search unit, or 0 alone.
        /// </summary>
        private void FriendSearch(int key)
        {
            Account found = world.FindAccount(key);
            Writer w = new Writer().Int(found != null ? 1 : 0);
            if (found != null)
            {
                WriteFriend(w, found, World.Search);
            }
            Send(366, w);
        }

        /// <summary>
        /// A request to a player who is neither this one, a friend nor already asked; the player
        /// sees it at once when online.
        /// </summary>
        private void FriendAsk(int key)
        {
            Account target = world.FindAccount(key);
            if (account == null || target == null || target == account || target.friends.Contains(account.key)
                || !target.applications.Add(account.key))
            {
                return;
            }
            Notify(target, 367, new Writer().Int(1), account, World.Application);
        }

        /// <summary>
        /// The client drops the request from its list itself; both players get the other as a friend.
        /// </summary>
        private void FriendAgree(int key)
        {
            Account asker = world.FindAccount(key);
            if (account == null || asker == null || !account.applications.Remove(key))
            {
                return;
            }
            account.friends.Add(asker.key);
            asker.friends.Add(account.key);
            Notify(account, 367, new Writer().Int(1), asker, World.Friend);
            Notify(asker, 367, new Writer().Int(1), account, World.Friend);
        }

        private void FriendDecline(int key)
        {
            if (account != null)
            {
                account.applications.Remove(key);
            }
        }

        /// <summary>
        /// The client drops the friend from its list itself; the other player, when online, is told.
        /// </summary>
        private void FriendDelete(int key)
        {
            Account other = world.FindAccount(key);
            if (account == null || other == null || !account.friends.Remove(key))
            {
                return;
            }
            other.friends.Remove(account.key);
            SendTo(other, 361, new Writer().Int(account.key).Int(World.Friend));
        }

        /// <summary>
        /// The client keeps the entry until the server removes it (361 with RecentMatch).
        /// </summary>
        private void RecentMatchDelete(int key)
        {
            if (account != null && account.recentMatches.Remove(key))
            {
                Send(361, new Writer().Int(key).Int(World.RecentMatch));
            }
        }

        // The message with the player's unit appended, to the account's player when online.
        private void Notify(Account to, ushort id, Writer w, Account about, int type)
        {
            WriteFriend(w, about, type);
            SendTo(to, id, w);
        }

        private void SendTo(Account to, ushort id, Writer w)
        {
            Session online = Online(to);
            if (online != null)
            {
                online.Send(id, w);
            }
        }

        /// <summary>
        /// The connection playing a record of the account, or null: the player is offline.
        /// </summary>
        private Session Online(Account of)
        {
            return world.sessions.Find(s => s.account == of && s.record != null);
        }

        /// <summary>
        /// A friend unit: key, name, type, state, then for a player online its role, level and costumes.
        /// </summary>
        private void WriteFriend(Writer w, Account about, int type)
        {
            Session online = Online(about);
            w.Int(about.key).String(world.NameOf(about)).Int(type).Int(online == null ? World.Offline : World.Online);
            if (online != null)
            {
                w.UShort((ushort)online.record.roleId).UShort((ushort)online.record.lv);
                WriteInts(w, online.record.costumes);
            }
        }
    }
}
