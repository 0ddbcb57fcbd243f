/*
 * Maps a JSON record of two ints, bullet_id and cd, bound by opt-in attributes and read through
 * getters.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_unit_shoot
	{
		[JsonProperty(PropertyName = "bullet_id")]
		public int _bullet_id;
		[JsonProperty(PropertyName = "cd")]
		public int _cd;

        public int bullet_id { get { return _bullet_id; } }
		public int cd { get { return _cd; } }
	}

}
