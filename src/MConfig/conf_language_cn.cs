/*
 * Maps a JSON record of an int id and a string text. The text field stays null when its key is
 * missing.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_language_cn
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "text")]
		public string _text;

        public int id { get { return _id; } }
		public string text { get { return _text; } }
	}

}
