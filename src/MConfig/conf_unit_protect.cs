/*
 * Maps a JSON record with one float, speed, exposed by a getter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_unit_protect
	{
		[JsonProperty(PropertyName = "speed")]
		public float _speed;

        public float speed { get { return _speed; } }
	}

}
