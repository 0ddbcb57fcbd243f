/*
 * JSON row type for a black market drop: purchase count and a bag flag.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_black_market_drop{

		[JsonPropertyAttribute(PropertyName="id")]
		public int _id;	//id
		[JsonPropertyAttribute(PropertyName="count")]
		public int _count;	//可购买次数
		/// <summary>
		/// This flag is an int rather than a bool, so the JSON must supply a number.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="into_bag")]
		public int _into_bag;	//是否进背包

		public int id {get{ return _id;}}
		public int count {get{ return _count;}}
		public int into_bag {get{ return _into_bag;}}
	}
}
