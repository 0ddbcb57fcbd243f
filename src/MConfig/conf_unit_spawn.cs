/*
 * Maps spawn settings from JSON: monster_id, spawn_interval and max are ints, and radius is a
 * float. A missing key leaves its field at 0, which the getters return unchanged.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_unit_spawn
	{
		[JsonProperty(PropertyName = "monster_id")]
		public int _monster_id;
		[JsonProperty(PropertyName = "spawn_interval")]
		public int _spawn_interval;
		[JsonProperty(PropertyName = "max")]
		public int _max;
		[JsonProperty(PropertyName = "radius")]
		public float _radius;

        public int monster_id { get { return _monster_id; } }
		public int spawn_interval { get { return _spawn_interval; } }
		public int max { get { return _max; } }
		public float radius { get { return _radius; } }
	}

}
