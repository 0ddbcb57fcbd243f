// Part of the game-server stand-in: the mall (410) and the black market draw (401) of the started
// record, paid from its purse (gold, diamonds). No payment is taken here: diamonds only come from the
// record's state.
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
    public partial class Session
    {
        // The client's CurrencyType numbers.
        private const int CurrencyGold = 1;
        private const int CurrencyDiamond = 3;
        // The item type of a currency (the client's ItemType.ITEM_TYPE_CURRENCY).
        private const int TypeCurrency = 1;

        /// <summary>
        /// 410: the mall_item entry, if the diamonds cover its cost: the diamonds go, and the entry's
        /// val of its item comes, gold for a currency item, else that many items (104, 47); then the
        /// purse (150).
        /// </summary>
        private void MallBuy(int id)
        {
            if (record == null || !Conf.Has("mall_item", id))
            {
                return;
            }
            JsonElement entry = Conf.Row("mall_item", id);
            int cost = entry.GetProperty("cost").GetInt32();
            if (record.diamond < cost)
            {
                return;
            }
            record.diamond -= cost;
            int item = entry.GetProperty("item").GetInt32();
            int val = entry.GetProperty("val").GetInt32();
            if (Conf.Int("item", item, "type") == TypeCurrency)
            {
                record.gold += val;
            }
            else
            {
                for (int i = 0; i < val; i++)
                {
                    Give(item);
                }
            }
            SendPurse();
        }

        /// <summary>
        /// 401: the box's black_market row, if the purse covers its cost in gold or diamonds: the cost
        /// goes, and each of its drops draws one id from the pool of its black_market_drop row, an
        /// item into the bag (104, 47) or a costume the record unlocks. Then the purse (150) and 401
        /// with the box, the item ids and the costume ids.
        /// </summary>
        private void BlackMarketDraw(int box)
        {
            if (record == null || !Conf.Has("black_market", box))
            {
                return;
            }
            JsonElement row = Conf.Row("black_market", box);
            int cost = row.GetProperty("cost").GetInt32();
            bool diamonds = row.GetProperty("cost_type").GetInt32() == CurrencyDiamond;
            if ((diamonds ? record.diamond : record.gold) < cost)
            {
                return;
            }
            if (diamonds)
            {
                record.diamond -= cost;
            }
            else
            {
                record.gold -= cost;
            }
            List<int> items = new List<int>();
            List<int> costumes = new List<int>();
            foreach (JsonElement dropId in row.GetProperty("drop_ids").EnumerateArray())
            {
                JsonElement drop = Conf.Row("black_market_drop", dropId.GetInt32());
                JsonElement pool = drop.GetProperty("pool");
                int won = pool[random.Next(pool.GetArrayLength())].GetInt32();
                if (drop.GetProperty("into_bag").GetInt32() != 0)
                {
                    Give(won);
                    items.Add(won);
                }
                else
                {
                    if (!record.unlocked.Contains(won))
                    {
                        record.unlocked.Add(won);
                    }
                    costumes.Add(won);
                }
            }
            SendPurse();
            Writer w = new Writer().Int(box);
            WriteInts(w, items);
            WriteInts(w, costumes);
            Send(401, w);
        }

        /// <summary>
        /// 150: gold, skill pages, diamonds and stones.
        /// </summary>
        private void SendPurse()
        {
            Send(150, new Writer().Int(record.gold).Int(record.skillPage).Int(record.diamond).Int(record.stone));
        }
    }
}
