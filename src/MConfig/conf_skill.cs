/*
 * Maps a JSON record with a single int, bound from the skill_id key and exposed by a getter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_skill
	{
		[JsonProperty(PropertyName = "skill_id")]
		public int _skill_id;

        public int skill_id { get { return _skill_id; } }
	}

}
