/*
 * Maps a JSON record carrying only an int id, exposed by a getter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_treasure
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;

        public int id { get { return _id; } }
	}

}
