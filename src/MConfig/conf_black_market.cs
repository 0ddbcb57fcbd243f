/*
 * JSON row type for a black market item: currency type, price, and lists of drop ids and text ids.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_black_market{

		[JsonPropertyAttribute(PropertyName="id")]
		public int _id;	//商品id
		[JsonPropertyAttribute(PropertyName="cost_type")]
		public int _cost_type;	//货币类型
		[JsonPropertyAttribute(PropertyName="cost")]
		public int _cost;	//交易价格
		/// <summary>
		/// Json.NET leaves this field null when the key is missing, and the same holds for
		/// text_ids.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="drop_ids")]
		public System.Collections.Generic.List<int> _drop_ids;	//掉落物品组
		[JsonPropertyAttribute(PropertyName="text_ids")]
		public System.Collections.Generic.List<int> _text_ids;	//商品描述

		public int id {get{ return _id;}}
		public int cost_type {get{ return _cost_type;}}
		public int cost {get{ return _cost;}}
		/// <summary>
		/// This returns the stored list itself, not a copy.
		/// </summary>
		public System.Collections.Generic.List<int> drop_ids {get{ return _drop_ids;}}
		public System.Collections.Generic.List<int> text_ids {get{ return _text_ids;}}
	}
}
