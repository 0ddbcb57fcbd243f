// Part of the game-server stand-in: the rows of the client's config tables (Resources/conf/<table>.json,
// copied next to the program) that the answers rest on, such as item types and prices, the classes'
// first items and the weapons' damage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    public static class Conf
    {
        private static readonly Dictionary<string, JsonElement> tables = new Dictionary<string, JsonElement>();

        /// <summary>
        /// The row of that id; a table is read once, on its first use.
        /// </summary>
        public static JsonElement Row(string table, int id)
        {
            return Table(table).GetProperty(id.ToString());
        }

        /// <summary>
        /// The value of a row of the constant table (the client's ConstantID numbers).
        /// </summary>
        public static double Constant(int id)
        {
            return Row("constant", id).GetProperty("value").GetDouble();
        }

        public static bool Has(string table, int id)
        {
            JsonElement row;
            return Table(table).TryGetProperty(id.ToString(), out row);
        }

        private static JsonElement Table(string table)
        {
            JsonElement rows;
            lock (tables)
            {
                if (!tables.TryGetValue(table, out rows))
                {
                    string path = Path.Combine(AppContext.BaseDirectory, "Resources", "conf", table + ".json");
                    rows = JsonDocument.Parse(File.ReadAllText(path)).RootElement;
                    tables[table] = rows;
                }
            }
            return rows;
        }

        /// <summary>
        /// The ids of the rows that match.
        /// </summary>
        public static List<int> Ids(string table, Func<JsonElement, bool> match)
        {
            List<int> ids = new List<int>();
            foreach (JsonProperty row in Table(table).EnumerateObject())
            {
                if (match(row.Value))
                {
                    ids.Add(int.Parse(row.Name));
                }
            }
            return ids;
        }

        public static int Int(string table, int id, string field)
        {
            return Row(table, id).GetProperty(field).GetInt32();
        }
    }
}
