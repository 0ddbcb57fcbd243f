/*
 * Shares conf_unit_drop's prize_id key, but reads pr as a list of ints, so JSON written for one
 * shape does not fit the other.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_unit_c
	{
		[JsonProperty(PropertyName = "prize_id")]
		public int _prize_id;
		[JsonProperty(PropertyName = "pr")]
		public List<int> _pr;

        public int prize_id { get { return _prize_id; } }
		public List<int> pr { get { return _pr; } }
	}

}
