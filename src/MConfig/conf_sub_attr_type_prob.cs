/*
 * Maps a JSON record pairing type_id with probability. Both are ints, so a probability cannot be
 * held here as a fraction.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_sub_attr_type_prob
	{
		[JsonProperty(PropertyName = "type_id")]
		public int _type_id;
		[JsonProperty(PropertyName = "probability")]
		public int _probability;

        public int type_id { get { return _type_id; } }
		public int probability { get { return _probability; } }
	}

}
