// Part of the game-server stand-in: the barrage chat (330-333). A preset phrase id sent by one player
// goes to every player in the same dungeon (the town is one) who has the chat switched on.
namespace GameServer
{
    public partial class Session
    {
        private bool chatOn;
        private int dungeonId; // the dungeon the server last moved this player to

        private void ChatSend(int phraseId)
        {
            if (record == null)
            {
                return;
            }
            foreach (Session s in world.sessions)
            {
                if (s.record != null && s.chatOn && s.dungeonId == dungeonId)
                {
                    s.Send(333, new Writer().Int(1).UShort((ushort)phraseId));
                }
            }
        }
    }
}
