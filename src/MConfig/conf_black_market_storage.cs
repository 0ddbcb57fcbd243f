/*
 * JSON row type that pairs a list of random-group ids with a target table type.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_black_market_storage{

		[JsonPropertyAttribute(PropertyName="id")]
		public int _id;	//id
		[JsonPropertyAttribute(PropertyName="ids")]
		public System.Collections.Generic.List<int> _ids;	//随机组
		/// <summary>
		/// This is a plain int code, and the loader checks nothing about it.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="table_type")]
		public int _table_type;	//目标表类型

		public int id {get{ return _id;}}
		public System.Collections.Generic.List<int> ids {get{ return _ids;}}
		public int table_type {get{ return _table_type;}}
	}
}
