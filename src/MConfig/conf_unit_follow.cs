/*
 * Maps follow settings from JSON. speed and keep_distance are floats, while change_direction_time
 * is an int, so a fractional value for it cannot be stored.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_unit_follow
	{
		[JsonProperty(PropertyName = "speed")]
		public float _speed;
		[JsonProperty(PropertyName = "keep_distance")]
		public float _keep_distance;
		[JsonProperty(PropertyName = "change_direction_time")]
		public int _change_direction_time;

        public float speed { get { return _speed; } }
		public float keep_distance { get { return _keep_distance; } }
		public int change_direction_time { get { return _change_direction_time; } }
	}

}
