/*
 * JSON row type that pairs an equipment quality id with a list of conf_sub_attr_type_prob entries.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_armor_sub_attr{

		[JsonPropertyAttribute(PropertyName="quality_id")]
		public int _quality_id;	//装备品质Id
		/// <summary>
		/// If the key is missing from the JSON, this field stays null.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="sub_attr_type_prob")]
		public System.Collections.Generic.List<conf_sub_attr_type_prob> _sub_attr_type_prob;	//副属性类型概率

		public int quality_id {get{ return _quality_id;}}
		public System.Collections.Generic.List<conf_sub_attr_type_prob> sub_attr_type_prob {get{ return _sub_attr_type_prob;}}
	}
}
