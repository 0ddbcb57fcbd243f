/*
 * Maps a JSON record of three ints, id, gold and book, through opt-in binding. A missing key
 * yields 0 from its getter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_skill_upgrade_cost
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "gold")]
		public int _gold;
		[JsonProperty(PropertyName = "book")]
		public int _book;

        public int id { get { return _id; } }
		public int gold { get { return _gold; } }
		public int book { get { return _book; } }
	}

}
