/*
 * Maps a JSON record of an int id and a string read from the sdf key, which is null when that key
 * is missing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_player_skill_bullet
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "sdf")]
		public string _sdf;

        public int id { get { return _id; } }
		public string sdf { get { return _sdf; } }
	}

}
