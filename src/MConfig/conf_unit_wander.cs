/*
 * Maps wander settings: a float speed and an int change_direction_time. These are the same two
 * keys conf_unit_follow uses, without keep_distance.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_unit_wander
	{
		[JsonProperty(PropertyName = "speed")]
		public float _speed;
		[JsonProperty(PropertyName = "change_direction_time")]
		public int _change_direction_time;

        public float speed { get { return _speed; } }
		public int change_direction_time { get { return _change_direction_time; } }
	}

}
