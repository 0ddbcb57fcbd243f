// Part of the game-server stand-in: multiplayer matches and teams (State.Match.cs). A random match
// (171) puts the player into a room of its level with others who asked for it (170 the room's players,
// 171 the level back); a full room is told so (175). A team invitation (176) goes to the friend, who
// accepts it (177: both make a room, 170, 175) or refuses it (178 to the inviter). The players of a
// full room say they are ready (173, passed to the room); when all are, 160 takes them into one new
// run of its level, and they become each other's recent matches. 174 leaves the room (172 to the
// others). In a run, 300 lists the damage each player of the run did to elite monsters and to the
// others.
using System.Text.Json;

namespace GameServer
{
    public partial class Session
    {
        // The client's DungeonType and EDungeonType (176-178): 2 multiple (not rank), 4 rank multiple.
        private const int MultipleMode = 2, RankMultipleMode = 4;
        // MPtMatchError's codes: a level this player may not enter, the friend offline or busy, no
        // such invitation.
        private const int ErrorLevel = 1, ErrorFriend = 2, ErrorInvitation = 3;

        private MatchRoom room;
        private Invitation invitation;

        /// <summary>
        /// 171: the room of that level that has room, or a new one.
        /// </summary>
        private void MatchStart(int level)
        {
            if (record == null || room != null || !MayEnter(level, MultipleMode))
            {
                Send(179, new Writer().Int(ErrorLevel));
                return;
            }
            MatchRoom open = world.rooms.Find(r => r.random && r.level == level && r.players.Count < World.RoomSize);
            Send(171, new Writer().UShort((ushort)level));
            Join(open ?? world.NewRoom(level, MultipleMode, true));
        }

        /// <summary>
        /// Into the room: the player learns who is in it, they learn of the player (170); a full
        /// room is told its key (175).
        /// </summary>
        private void Join(MatchRoom joined)
        {
            room = joined;
            room.players.Add(this);
            Post(170, RoomPlayers(room.players.ToArray()));
            Writer newcomer = RoomPlayers(this);
            foreach (Session p in room.players)
            {
                if (p != this)
                {
                    p.Post(170, newcomer);
                }
            }
            if (room.players.Count == World.RoomSize)
            {
                foreach (Session p in room.players)
                {
                    p.Post(175, new Writer().Int(room.key));
                }
            }
        }

        /// <summary>
        /// 170: each player's key, name, class, level, worn costumes and weapon.
        /// </summary>
        private static Writer RoomPlayers(params Session[] players)
        {
            Writer w = new Writer().Int(players.Length);
            foreach (Session p in players)
            {
                ulong weaponKey;
                p.record.equip.TryGetValue(WeaponSlot, out weaponKey);
                Item weapon = p.record.Find(weaponKey);
                w.UShort((ushort)p.account.key).String(p.accountName).UShort((ushort)p.record.roleId).UShort((ushort)p.record.lv);
                WriteInts(w, p.record.costumes);
                w.Int(weapon != null ? weapon.itemId : 0);
            }
            return w;
        }

        /// <summary>
        /// A level of the level table the player has reached; a rank level any player of the rank
        /// dungeons' level (constant 60) may try.
        /// </summary>
        private bool MayEnter(int level, int mode)
        {
            if (mode == RankMultipleMode)
            {
                return record.lv >= (int)Conf.Constant(RankUnlockConstant);
            }
            return Conf.Has("level", level) && record.lv >= Conf.Int("level", level, "player_level");
        }

        /// <summary>
        /// 173 with the room's key: the room learns who is ready; when all are, the run starts.
        /// </summary>
        private void MatchReady(int matchKey)
        {
            if (room == null || room.key != matchKey || room.players.Count < World.RoomSize || !room.ready.Add(this))
            {
                return;
            }
            foreach (Session p in room.players)
            {
                p.Post(173, new Writer().Int(account.key));
            }
            if (room.ready.Count == room.players.Count)
            {
                StartRoom(room);
            }
        }

        /// <summary>
        /// 160: the dungeon and key of a new run of the room's level (a rank dungeon for a rank
        /// room) to each player, who enters it by its key (20).
        /// </summary>
        private void StartRoom(MatchRoom started)
        {
            int dungeon;
            if (started.mode == RankMultipleMode)
            {
                dungeon = RankDungeon();
            }
            else
            {
                JsonElement dungeons = Conf.Row("level", started.level).GetProperty("dungeon_id");
                dungeon = dungeons[random.Next(dungeons.GetArrayLength())].GetInt32();
            }
            DungeonRun created = world.NewRun(dungeon, started.level, 1, started.mode);
            world.rooms.Remove(started);
            foreach (Session p in started.players)
            {
                p.room = null;
                p.Post(160, new Writer().Int(created.dungeonId).Int(created.key));
                foreach (Session other in started.players)
                {
                    if (other != p)
                    {
                        world.AddRecentMatch(p.account, other.account);
                        p.Notify(p.account, 367, new Writer().Int(1), other.account, World.RecentMatch);
                    }
                }
            }
        }

        /// <summary>
        /// 174 (with the match key from the count-down, or none from the match buttons): the player
        /// leaves its room and gets the key back.
        /// </summary>
        private void MatchCancel(Reader r)
        {
            int matchKey = r.AtEnd() ? (room != null ? room.key : 0) : r.Int();
            LeaveRoom();
            Send(174, new Writer().Int(matchKey));
        }

        /// <summary>
        /// The others in the room learn that the player left (172) and are no longer all ready; an
        /// empty room is gone.
        /// </summary>
        private void LeaveRoom()
        {
            if (room == null)
            {
                return;
            }
            room.players.Remove(this);
            room.ready.Clear();
            foreach (Session p in room.players)
            {
                p.Post(172, new Writer().UShort((ushort)account.key));
            }
            if (room.players.Count == 0)
            {
                world.rooms.Remove(room);
            }
            room = null;
        }

        /// <summary>
        /// 176 (friend key, level, type): the invitation to an online player goes to that player,
        /// with the inviter's key; it replaces this player's earlier one.
        /// </summary>
        private void FriendMatchAsk(int friendKey, int level, int type)
        {
            Account friend = world.FindAccount(friendKey);
            Session online = friend != null ? Online(friend) : null;
            if (record == null || !MayEnter(level, type))
            {
                Send(179, new Writer().Int(ErrorLevel));
                return;
            }
            if (online == null || online == this || online.room != null || room != null)
            {
                Send(179, new Writer().Int(ErrorFriend));
                return;
            }
            invitation = new Invitation { friendKey = friendKey, level = level, type = type };
            online.Post(176, new Writer().Int(account.key).Int(type).Int(level));
        }

        /// <summary>
        /// 177 (the inviter's key, level, type) for an invitation the inviter still holds: the two
        /// make a room of that level.
        /// </summary>
        private void FriendMatchAgree(int inviterKey, int level, int type)
        {
            Session inviter = Invited(inviterKey);
            if (inviter == null || inviter.invitation.level != level || inviter.invitation.type != type
                || inviter.room != null || room != null)
            {
                Send(179, new Writer().Int(ErrorInvitation));
                return;
            }
            inviter.invitation = null;
            MatchRoom made = world.NewRoom(level, type == RankMultipleMode ? RankMultipleMode : MultipleMode, false);
            inviter.Join(made);
            Join(made);
        }

        /// <summary>
        /// 178 with the inviter's key refuses that invitation: the inviter is told who refused.
        /// With the player's own key it takes back its invitation (the friend is told) and leaves
        /// its room.
        /// </summary>
        private void FriendMatchDisagree(int key)
        {
            if (account == null)
            {
                return;
            }
            if (key == account.key)
            {
                if (invitation != null)
                {
                    SendTo(world.FindAccount(invitation.friendKey), 178, new Writer().Int(account.key));
                    invitation = null;
                }
                LeaveRoom();
                return;
            }
            Session inviter = Invited(key);
            if (inviter != null)
            {
                inviter.invitation = null;
                inviter.Post(178, new Writer().Int(account.key));
            }
        }

        /// <summary>
        /// The online player of that key whose invitation goes to this player, or null.
        /// </summary>
        private Session Invited(int inviterKey)
        {
            Account inviter = world.FindAccount(inviterKey);
            Session online = inviter != null && account != null ? Online(inviter) : null;
            return online != null && online.invitation != null && online.invitation.friendKey == account.key ? online : null;
        }

        /// <summary>
        /// 300: each player of the run with the damage it did to elite monsters and to the others.
        /// </summary>
        private void SendStatistic()
        {
            if (run == null)
            {
                return;
            }
            Writer w = new Writer().Int(run.players.Count);
            foreach (Session p in run.players)
            {
                int[] done = run.Damage(p.account.key);
                w.UShort((ushort)p.account.key).Int(done[0]).Int(done[1]);
            }
            Send(300, w);
        }
    }
}
