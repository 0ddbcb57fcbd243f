/*
 * Maps a timeline entry holding one int read from the bullet key.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_unit_timeline
	{
		[JsonProperty(PropertyName = "bullet")]
		public int _bullet;

        public int bullet { get { return _bullet; } }
	}

}
