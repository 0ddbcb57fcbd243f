/*
 * Maps a JSON record whose only key, timeline, is an array of conf_unit_timeline objects, and
 * which is null if absent.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_unit_hp_trigger
	{
		[JsonProperty(PropertyName = "timeline")]
		public List<conf_unit_timeline> _timeline;

        public List<conf_unit_timeline> timeline { get { return _timeline; } }
	}

}
