// Part of the game-server stand-in: the costumes of a record, the unlocked ones and the worn set (80),
// which 1 and 35 send at the next start and login.
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
    public partial class Record
    {
        /// <summary>
        /// The costumes the record may wear: those the costume table unlocks by default (default_unlock
        /// 0), then those the black market gives.
        /// </summary>
        public List<int> unlocked = Conf.Ids("costume", row => row.GetProperty("default_unlock").GetInt32() == 0);
    }

    public partial class Session
    {
        /// <summary>
        /// 80: the record wears the sent costumes that it has unlocked; the answer (80) names the
        /// player's key and the worn set.
        /// </summary>
        private void WearCostumes(List<int> ids)
        {
            if (record == null)
            {
                return;
            }
            record.costumes = ids.FindAll(record.unlocked.Contains);
            Writer w = new Writer().UShort((ushort)account.key);
            WriteInts(w, record.costumes);
            Send(80, w);
        }
    }
}
