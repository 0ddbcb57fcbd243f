/*
 * Maps one armor record from JSON. Only the three attributed fields are bound, and each getter
 * returns its field as read, with 0 for a missing key.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_item_armor
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "attr_id")]
		public int _attr_id;
		[JsonProperty(PropertyName = "attr_type")]
		public int _attr_type;

        public int id { get { return _id; } }
		public int attr_id { get { return _attr_id; } }
		public int attr_type { get { return _attr_type; } }
	}

}
