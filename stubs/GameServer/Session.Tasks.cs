// Part of the game-server stand-in: the chapter tasks (310-313) from the client's task table
// (Resources/conf/task.json, through Conf). A record keeps its open tasks with a count per
// requirement; a claimed task pays its reward and is closed. Once the three chapter tasks are
// claimed, the table's fourth task is offered as the special task.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
    public partial class World
    {
        /// <summary>
        /// The requirements of a task's row: count and ids of each.
        /// </summary>
        public static JsonElement[] TaskItems(int taskId)
        {
            return Conf.Row("task", taskId).GetProperty("items").EnumerateArray().ToArray();
        }
    }

    public partial class Session
    {
        private const int TaskHandIn = 1;
        private const int SpecialTask = 4;

        /// <summary>
        /// 310: finished count, the first three open chapter task ids (0: none), the special task's
        /// id and isSpecial while it is open, then each open task with its count per requirement
        /// (index, count, isSpecial).
        /// </summary>
        private void TaskInit()
        {
            if (record == null)
            {
                return;
            }
            List<int> ids = record.tasks.Keys.Where(id => id != SpecialTask).ToList();
            bool special = record.tasks.ContainsKey(SpecialTask);
            Writer w = new Writer().UShort((ushort)record.finishedTasks);
            for (int i = 0; i < 3; i++)
            {
                w.Int(i < ids.Count ? ids[i] : 0);
            }
            w.Int(special ? SpecialTask : 0).UShort((ushort)(special ? 1 : 0)).Int(record.tasks.Count);
            foreach (KeyValuePair<int, int[]> task in record.tasks)
            {
                w.Int(task.Key).Int(task.Value.Length);
                for (int i = 0; i < task.Value.Length; i++)
                {
                    w.Int(i).Int(task.Value[i]).UShort((ushort)(task.Key == SpecialTask ? 1 : 0));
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
            if (record != null && record.tasks.TryGetValue(taskId, out counts) && Conf.Int("task", taskId, "type") != TaskHandIn
                && index >= 0 && index < counts.Length && counts[index] < Need(taskId, index))
            {
                counts[index]++;
            }
        }

        private static int Need(int taskId, int index)
        {
            return World.TaskItems(taskId)[index].GetProperty("count").GetInt32();
        }

        /// <summary>
        /// 312: the reward of a task whose every requirement is met.
        /// </summary>
        private void TaskFinish(int taskId)
        {
            int[] counts;
            if (record != null && record.tasks.TryGetValue(taskId, out counts) && Conf.Int("task", taskId, "type") != TaskHandIn
                && counts.Select((c, i) => c >= Need(taskId, i)).All(met => met))
            {
                Reward(taskId);
            }
        }

        /// <summary>
        /// 313: the items in the chosen bag slots are handed in when they cover every requirement;
        /// they leave the record (Discard) and the reward is paid.
        /// </summary>
        private void TaskItemFinish(Reader r)
        {
            int taskId = r.Int();
            List<int> locations = new List<int>();
            for (int count = r.UShort(); count > 0; count--)
            {
                locations.Add(r.UShort());
            }
            if (record == null || !record.tasks.ContainsKey(taskId) || Conf.Int("task", taskId, "type") != TaskHandIn
                || locations.Distinct().Count() != locations.Count || !locations.All(l => record.bag.ContainsKey(l)))
            {
                return;
            }
            List<Item> given = locations.Select(l => record.Find(record.bag[l])).ToList();
            JsonElement[] items = World.TaskItems(taskId);
            for (int i = 0; i < items.Length; i++)
            {
                List<int> ids = items[i].GetProperty("ids").EnumerateArray().Select(id => id.GetInt32()).ToList();
                if (given.Count(item => ids.Contains(item.itemId)) < Need(taskId, i))
                {
                    return;
                }
            }
            foreach (Item item in given)
            {
                Discard(item);
            }
            Reward(taskId);
        }

        // The task's currency goes to the record (150 with the new amounts) and the task closes (312);
        // the last chapter task's claim opens the special task.
        private void Reward(int taskId)
        {
            record.gold += Conf.Int("task", taskId, "gold");
            record.diamond += Conf.Int("task", taskId, "diamond");
            record.stone += Conf.Int("task", taskId, "stone");
            record.skillPage += Conf.Int("task", taskId, "skill_page");
            record.tasks.Remove(taskId);
            if (taskId != SpecialTask && record.tasks.Count == 0)
            {
                record.tasks[SpecialTask] = new int[World.TaskItems(SpecialTask).Length];
            }
            record.finishedTasks++;
            SendPurse();
            Send(312, new Writer().Int(taskId));
        }
    }
}
