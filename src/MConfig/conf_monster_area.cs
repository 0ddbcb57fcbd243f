/*
 * Maps a JSON record whose identifying field is named key and whose monster_ids is a nested array.
 * That array is read as a list of int lists, and the inner lists may differ in length.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_monster_area
	{
		[JsonProperty(PropertyName = "key")]
		public int _key;
		[JsonProperty(PropertyName = "monster_ids")]
		public List<List<int>> _monster_ids;

        public int key { get { return _key; } }
		public List<List<int>> monster_ids { get { return _monster_ids; } }
	}

}
