/*
 * JSON row type with an int id and b2, a list of lists of conf_unit_c entries.
 */
using Newtonsoft.Json;

namespace MConfig
{
	/// <summary>
	/// With OptIn, Json.NET fills only the fields marked JsonProperty and ignores the getter-only
	/// properties.
	/// </summary>
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_a{

		[JsonPropertyAttribute(PropertyName="id")]
		public int _id;	//叠骰支线数量
		[JsonPropertyAttribute(PropertyName="b2")]
		public System.Collections.Generic.List<System.Collections.Generic.List<conf_unit_c>> _b2;	//支线走法组，值为1 就只有一条支线。

		public int id {get{ return _id;}}
		public System.Collections.Generic.List<System.Collections.Generic.List<conf_unit_c>> b2 {get{ return _b2;}}
	}
}
