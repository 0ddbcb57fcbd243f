/*
 * Maps one task record from JSON through opt-in binding. Its items array nests conf_unit_task
 * objects, each with count, type and ids, while the remaining fields are single ints.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_task
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "type")]
		public int _type;
		/// <summary>
		/// Null when the key is absent and empty for an empty array. Each element is built by
		/// conf_unit_task's own opt-in mapping.
		/// </summary>
		[JsonProperty(PropertyName = "items")]
		public List<conf_unit_task> _items;
		[JsonProperty(PropertyName = "gold")]
		public int _gold;
		[JsonProperty(PropertyName = "diamond")]
		public int _diamond;
		[JsonProperty(PropertyName = "stone")]
		public int _stone;
		[JsonProperty(PropertyName = "skill_page")]
		public int _skill_page;
		/// <summary>
		/// mission_txt and detail_txt are ints, not strings.
		/// </summary>
		[JsonProperty(PropertyName = "mission_txt")]
		public int _mission_txt;
		[JsonProperty(PropertyName = "detail_txt")]
		public int _detail_txt;

        public int id { get { return _id; } }
		public int type { get { return _type; } }
		public List<conf_unit_task> items { get { return _items; } }
		public int gold { get { return _gold; } }
		public int diamond { get { return _diamond; } }
		public int stone { get { return _stone; } }
		public int skill_page { get { return _skill_page; } }
		public int mission_txt { get { return _mission_txt; } }
		public int detail_txt { get { return _detail_txt; } }
	}

}
