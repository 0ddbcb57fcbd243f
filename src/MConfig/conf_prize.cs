/*
 * Maps one prize record from JSON through opt-in binding. Unlike most records here, type is a list
 * of ints rather than one int, while num, hero_pr and next_lv_id are single ints that read as 0
 * when absent.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_prize
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "type")]
		public List<int> _type;
		[JsonProperty(PropertyName = "num")]
		public int _num;
		[JsonProperty(PropertyName = "hero_pr")]
		public int _hero_pr;
		[JsonProperty(PropertyName = "next_lv_id")]
		public int _next_lv_id;

        public int id { get { return _id; } }
		public List<int> type { get { return _type; } }
		public int num { get { return _num; } }
		public int hero_pr { get { return _hero_pr; } }
		public int next_lv_id { get { return _next_lv_id; } }
	}

}
