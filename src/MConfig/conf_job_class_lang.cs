/*
 * Maps a JSON record pairing an int id with an int lang_id, both read through opt-in binding and
 * exposed by getters.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_job_class_lang
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "lang_id")]
		public int _lang_id;

        public int id { get { return _id; } }
		public int lang_id { get { return _lang_id; } }
	}

}
