// Part of the game-server stand-in: the GM command (900) of the client's GMWindow.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class Session
    {
        /// <summary>
        /// "item": each id of the item table becomes a new item of the started record, as Give puts it.
        /// </summary>
        private void GmCommand(string cmd, List<int> args)
        {
            if (record == null || cmd != "item")
            {
                Console.WriteLine("no answer for GM command " + cmd);
                return;
            }
            foreach (int itemId in args)
            {
                if (Conf.Has("item", itemId))
                {
                    Give(itemId);
                }
            }
        }
    }
}
