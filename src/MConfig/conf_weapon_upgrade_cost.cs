/*
 * Maps one weapon upgrade cost record from JSON through opt-in binding. quality and star are
 * single ints, while star_cost and cost are int lists. The list getters return the deserialized
 * instances, which are null when absent.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_weapon_upgrade_cost
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "quality")]
		public int _quality;
		[JsonProperty(PropertyName = "star")]
		public int _star;
		[JsonProperty(PropertyName = "star_cost")]
		public List<int> _star_cost;
		[JsonProperty(PropertyName = "cost")]
		public List<int> _cost;

        public int id { get { return _id; } }
		public int quality { get { return _quality; } }
		public int star { get { return _star; } }
		public List<int> star_cost { get { return _star_cost; } }
		public List<int> cost { get { return _cost; } }
	}

}
