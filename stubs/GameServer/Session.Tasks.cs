// Part of the game-server stand-in: the chapter tasks (310-313) from the client's task table
// (Resources/conf/task.json). A record keeps its open tasks with a count per requirement; a claimed
// task pays its reward and is closed.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public class TaskRow
    {
        public int type; // TaskItemType: 0 kill monsters, 1 hand in items
        public int[] counts;
        public int[][] ids;
        public int gold, diamond, stone, skillPage;
    }

    public partial class World
    {
        private static Dictionary<int, TaskRow> tasks;

        /// <summary>
        /// The task table by id, read once.
        /// </summary>
        public static Dictionary<int, TaskRow> Tasks
        {
            get
            {
                if (tasks == null)
                {
                    var read = new Dictionary<int, TaskRow>();
                    string path = Path.Combine(AppContext.BaseDirectory, "Resources", "conf", "task.json");
                    foreach (JsonProperty row in JsonDocument.Parse(File.ReadAllText(path)).RootElement.EnumerateObject())
                    {
                        JsonElement r = row.Value;
                        JsonElement[] items = r.GetProperty("items").EnumerateArray().ToArray();
                        read[int.Parse(row.Name)] = new TaskRow
                        {
                            type = r.GetProperty("type").GetInt32(),
                            counts = items.Select(i => i.GetProperty("count").GetInt32()).ToArray(),
                            ids = items.Select(i => i.GetProperty("ids").EnumerateArray().Select(id => id.GetInt32()).ToArray()).ToArray(),
                            gold = r.GetProperty("gold").GetInt32(),
                            diamond = r.GetProperty("diamond").GetInt32(),
                            stone = r.GetProperty("stone").GetInt32(),
                            skillPage = r.GetProperty("skill_page").GetInt32(),
                        };
                    }
                    tasks = read;
                }
                return tasks;
            }
        }
    }

    public partial class Session
    {
        private const int TaskHandIn = 1;

        /// <summary>
        /// 310: finished count, the first three open task ids (0: none), special id (none),
        /// isSpecial, then each open task with its count per requirement (index, count, isSpecial).
        /// </summary>
        private void TaskInit()
        {
            if (record == null)
            {
                return;
            }
            List<int> ids = new List<int>(record.tasks.Keys);
            Writer w = new Writer().UShort((ushort)record.finishedTasks);
            for (int i = 0; i < 3; i++)
            {
                w.Int(i < ids.Count ? ids[i] : 0);
            }
            w.Int(0).UShort(0).Int(record.tasks.Count);
            foreach (KeyValuePair<int, int[]> task in record.tasks)
            {
                w.Int(task.Key).Int(task.Value.Length);
                for (int i = 0; i < task.Value.Length; i++)
                {
                    w.Int(i).Int(task.Value[i]).UShort(0);
                }
            }
            Send(310, w);
        }

        /// <summary>
        /// 311: a kill of a monster that requirement index of the task counts.
        /// </summary>
        private void TaskUpdate(int taskId, int index)
        {
            int[] counts;
            if (record != null && record.tasks.TryGetValue(taskId, out counts) && World.Tasks[taskId].type != TaskHandIn
                && index >= 0 && index < counts.Length && counts[index] < World.Tasks[taskId].counts[index])
            {
                counts[index]++;
            }
        }

        /// <summary>
        /// 312: the reward of a task whose every requirement is met.
        /// </summary>
        private void TaskFinish(int taskId)
        {
            int[] counts;
            if (record != null && record.tasks.TryGetValue(taskId, out counts) && World.Tasks[taskId].type != TaskHandIn
                && counts.Select((c, i) => c >= World.Tasks[taskId].counts[i]).All(met => met))
            {
                Reward(taskId);
            }
        }

        /// <summary>
        /// 313: the items in the chosen bag slots are handed in when they cover every requirement;
        /// they leave the bag (47 clears each slot, 105 drops the item) and the reward is paid.
        /// </summary>
        private void TaskItemFinish(Reader r)
        {
            int taskId = r.Int();
            List<int> locations = new List<int>();
            for (int count = r.UShort(); count > 0; count--)
            {
                locations.Add(r.UShort());
            }
            TaskRow row;
            if (record == null || !record.tasks.ContainsKey(taskId) || !World.Tasks.TryGetValue(taskId, out row) || row.type != TaskHandIn
                || locations.Distinct().Count() != locations.Count || !locations.All(l => record.bag.ContainsKey(l)))
            {
                return;
            }
            List<Item> given = locations.Select(l => record.Find(record.bag[l])).ToList();
            for (int i = 0; i < row.counts.Length; i++)
            {
                if (given.Count(item => row.ids[i].Contains(item.itemId)) < row.counts[i])
                {
                    return;
                }
            }
            Writer cleared = new Writer().Int(locations.Count);
            foreach (int l in locations)
            {
                cleared.Int(l).ULong(0).Int(0);
                record.bag.Remove(l);
            }
            Send(47, cleared);
            foreach (Item item in given)
            {
                record.items.Remove(item);
                Send(105, new Writer().ULong(item.key));
            }
            Reward(taskId);
        }

        // The task's currency goes to the record (150 with the new amounts) and the task closes (312).
        private void Reward(int taskId)
        {
            TaskRow row = World.Tasks[taskId];
            record.gold += row.gold;
            record.diamond += row.diamond;
            record.stone += row.stone;
            record.skillPage += row.skillPage;
            record.tasks.Remove(taskId);
            record.finishedTasks++;
            Send(150, new Writer().Int(record.gold).Int(record.skillPage).Int(record.diamond).Int(record.stone));
            Send(312, new Writer().Int(taskId));
        }
    }
}
