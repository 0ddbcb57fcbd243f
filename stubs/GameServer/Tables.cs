// Part of the game-server stand-in: the game's config tables (Resources/conf/<table>.json, copied next
// to the program) read as the server's own data: dungeon levels, monsters, experience and buffs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    public static class Tables
    {
        private static readonly Dictionary<string, JsonElement> tables = new Dictionary<string, JsonElement>();

        /// <summary>
        /// The row with that id; a missing row has ValueKind Undefined.
        /// </summary>
        public static JsonElement Row(string table, int id)
        {
            JsonElement row;
            Load(table).TryGetProperty(id.ToString(), out row);
            return row;
        }

        public static IEnumerable<JsonElement> Rows(string table)
        {
            foreach (JsonProperty row in Load(table).EnumerateObject())
            {
                yield return row.Value;
            }
        }

        public static int Int(this JsonElement row, string field)
        {
            return (int)row.GetProperty(field).GetDouble();
        }

        private static JsonElement Load(string table)
        {
            lock (tables)
            {
                JsonElement root;
                if (!tables.TryGetValue(table, out root))
                {
                    string file = Path.Combine(AppContext.BaseDirectory, "Resources", "conf", table + ".json");
                    root = JsonDocument.Parse(File.ReadAllText(file)).RootElement;
                    tables[table] = root;
                }
                return root;
            }
        }
    }
}
