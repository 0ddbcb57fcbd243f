/*
 * Maps one level record from JSON through opt-in binding, keyed by a level field rather than id.
 * dungeon_id holds a list of ints, null when the key is absent, and the other fields are single
 * ints.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_level
	{
		[JsonProperty(PropertyName = "level")]
		public int _level;
		[JsonProperty(PropertyName = "dungeon_id")]
		public List<int> _dungeon_id;
		[JsonProperty(PropertyName = "player_level")]
		public int _player_level;
		[JsonProperty(PropertyName = "icon")]
		public int _icon;
		[JsonProperty(PropertyName = "name_id")]
		public int _name_id;

        public int level { get { return _level; } }
		public List<int> dungeon_id { get { return _dungeon_id; } }
		public int player_level { get { return _player_level; } }
		public int icon { get { return _icon; } }
		public int name_id { get { return _name_id; } }
	}

}
