/*
 * Maps a JSON record keyed by level. tasks is read as a list of int lists, which may differ in
 * length, and special as a flat int list.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_task_level
	{
		[JsonProperty(PropertyName = "level")]
		public int _level;
		[JsonProperty(PropertyName = "tasks")]
		public List<List<int>> _tasks;
		[JsonProperty(PropertyName = "special")]
		public List<int> _special;

        public int level { get { return _level; } }
		public List<List<int>> tasks { get { return _tasks; } }
		public List<int> special { get { return _special; } }
	}

}
