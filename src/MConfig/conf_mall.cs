/*
 * Maps a JSON record with four int fields, id, item, val and cost, through opt-in binding. A
 * missing key leaves its field at 0, which the getters return as is.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_mall
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "item")]
		public int _item;
		[JsonProperty(PropertyName = "val")]
		public int _val;
		[JsonProperty(PropertyName = "cost")]
		public int _cost;

        public int id { get { return _id; } }
		public int item { get { return _item; } }
		public int val { get { return _val; } }
		public int cost { get { return _cost; } }
	}

}
