/*
 * JSON row type that pairs a level with its experience value.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_exp{

		[JsonPropertyAttribute(PropertyName="lv")]
		public int _lv;	//等级
		[JsonPropertyAttribute(PropertyName="exp")]
		public int _exp;	//等级对应的经验

		public int lv {get{ return _lv;}}
		public int exp {get{ return _exp;}}
	}
}
