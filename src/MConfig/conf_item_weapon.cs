/*
 * Maps one weapon record from JSON through Json.NET opt-in binding, mixing int, float and list
 * fields. Each read-only property hands back its field as deserialized.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_item_weapon
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "base_aspd")]
		public float _base_aspd;
		[JsonProperty(PropertyName = "attr_id")]
		public int _attr_id;
		[JsonProperty(PropertyName = "bullet")]
		public int _bullet;
		[JsonProperty(PropertyName = "element")]
		public int _element;
		/// <summary>
		/// Holds ints in a list that is null when the key is absent and empty for an empty JSON
		/// array.
		/// </summary>
		[JsonProperty(PropertyName = "skill")]
		public List<int> _skill;
		/// <summary>
		/// Each buff entry deserializes into a conf_unit_drop, so the JSON array must hold objects
		/// with prize_id and pr keys. Other keys in those objects bind to no member, because that
		/// class is also opt-in.
		/// </summary>
		[JsonProperty(PropertyName = "buff")]
		public List<conf_unit_drop> _buff;
		[JsonProperty(PropertyName = "energy")]
		public int _energy;
		[JsonProperty(PropertyName = "modle_id")]
		public int _modle_id;
		[JsonProperty(PropertyName = "gold")]
		public float _gold;
		[JsonProperty(PropertyName = "time")]
		public float _time;

        public int id { get { return _id; } }
		public float base_aspd { get { return _base_aspd; } }
		public int attr_id { get { return _attr_id; } }
		public int bullet { get { return _bullet; } }
		public int element { get { return _element; } }
		public List<int> skill { get { return _skill; } }
		public List<conf_unit_drop> buff { get { return _buff; } }
		public int energy { get { return _energy; } }
		public int modle_id { get { return _modle_id; } }
		public float gold { get { return _gold; } }
		public float time { get { return _time; } }
	}

}
