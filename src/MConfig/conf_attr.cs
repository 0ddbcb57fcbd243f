/*
 * JSON row type holding span and value bounds, a heal value and seven per-class int lists.
 * Json.NET leaves any int whose key is missing at 0 and any list whose key is missing at null.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_attr{

		/// <summary>
		/// The table dictionary key comes from the JSON property name, not from this field, so the
		/// two are not tied together by the loader.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="id")]
		public int _id;	//id
		[JsonPropertyAttribute(PropertyName="min")]
		public int _min;	//副属性跨度下界, -1 表示 [min,max] 为闭区间.
		[JsonPropertyAttribute(PropertyName="max")]
		public int _max;	//副属性跨度上界
		[JsonPropertyAttribute(PropertyName="smin")]
		public int _smin;	//副属性数值下界
		/// <summary>
		/// smin and smax bound the value, while min and max above bound the span.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="smax")]
		public int _smax;	//副属性数值上界
		/// <summary>
		/// This is a single int, unlike the per-class lists below.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="heal")]
		public int _heal;	//回复增幅
		[JsonPropertyAttribute(PropertyName="hp")]
		public System.Collections.Generic.List<int> _hp;	//hp (cls 1,2,3)
		[JsonPropertyAttribute(PropertyName="def")]
		public System.Collections.Generic.List<int> _def;	//防御 (cls 1,2,3)
		[JsonPropertyAttribute(PropertyName="att")]
		public System.Collections.Generic.List<int> _att;	//攻击 (cls 1,2,3)
		[JsonPropertyAttribute(PropertyName="spd")]
		public System.Collections.Generic.List<int> _spd;	//速度 (cls 1,2,3)
		[JsonPropertyAttribute(PropertyName="dex")]
		public System.Collections.Generic.List<int> _dex;	//力量 (cls 1,2,3)
		[JsonPropertyAttribute(PropertyName="vit")]
		public System.Collections.Generic.List<int> _vit;	//体力 (cls 1,2,3)
		[JsonPropertyAttribute(PropertyName="cri")]
		public System.Collections.Generic.List<int> _cri;	//平消 (cls 1,2,3)

		public int id {get{ return _id;}}
		public int min {get{ return _min;}}
		public int max {get{ return _max;}}
		public int smin {get{ return _smin;}}
		public int smax {get{ return _smax;}}
		public int heal {get{ return _heal;}}
		/// <summary>
		/// Every list getter returns the stored List itself, so a caller that edits it changes the
		/// shared config row.
		/// </summary>
		public System.Collections.Generic.List<int> hp {get{ return _hp;}}
		public System.Collections.Generic.List<int> def {get{ return _def;}}
		public System.Collections.Generic.List<int> att {get{ return _att;}}
		public System.Collections.Generic.List<int> spd {get{ return _spd;}}
		public System.Collections.Generic.List<int> dex {get{ return _dex;}}
		public System.Collections.Generic.List<int> vit {get{ return _vit;}}
		public System.Collections.Generic.List<int> cri {get{ return _cri;}}
	}
}
