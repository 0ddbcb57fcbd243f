/*
 * Maps one entry of conf_task.items, with ints for count and type. ids is a list of ints that is
 * null when its key is absent.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_unit_task
	{
		[JsonProperty(PropertyName = "count")]
		public int _count;
		[JsonProperty(PropertyName = "type")]
		public int _type;
		[JsonProperty(PropertyName = "ids")]
		public List<int> _ids;

        public int count { get { return _count; } }
		public int type { get { return _type; } }
		public List<int> ids { get { return _ids; } }
	}

}
