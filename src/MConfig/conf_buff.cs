/*
 * JSON row type for a buff: type, params, timing, reject groups, stacking rule, effect and icon.
 * BuffManager reads two of these fields, time and icon.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_buff{

		/// <summary>
		/// BuffManager looks up Config.buff by the table key, so this field is not used to find the
		/// row.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="buff_id")]
		public int _buff_id;	//id
		[JsonPropertyAttribute(PropertyName="buff_type")]
		public int _buff_type;	//buff类型（0永久buff 不可被驱散,1临时buff,2减益buff）
		[JsonPropertyAttribute(PropertyName="param")]
		public System.Collections.Generic.List<int> _param;	//参数
		[JsonPropertyAttribute(PropertyName="element")]
		public int _element;	//buff特性
		/// <summary>
		/// BuffManager treats this as milliseconds and divides by 1000; for example, 3000 hides the
		/// icon after 3 seconds.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="time")]
		public int _time;	//buff时间
		[JsonPropertyAttribute(PropertyName="interval_time")]
		public int _interval_time;	//间隔时间
		[JsonPropertyAttribute(PropertyName="reject_type")]
		public System.Collections.Generic.List<int> _reject_type;	//排斥组类型
		[JsonPropertyAttribute(PropertyName="reject_id")]
		public System.Collections.Generic.List<int> _reject_id;	//排斥组ID
		[JsonPropertyAttribute(PropertyName="overly")]
		public int _overly;	//叠加规则（1取最新，2取最大，3叠加）
		/// <summary>
		/// This cap sits beside overly, and overly picks which stacking rule applies.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="overly_num")]
		public int _overly_num;	//叠加上限
		[JsonPropertyAttribute(PropertyName="effect_type")]
		public int _effect_type;	//持续特效
		/// <summary>
		/// BuffManager passes this value to ResourceManager.LoadPngFromBundle with the bundle
		/// "icon_buff".
		/// </summary>
		[JsonPropertyAttribute(PropertyName="icon")]
		public int _icon;	//buff图标

		public int buff_id {get{ return _buff_id;}}
		public int buff_type {get{ return _buff_type;}}
		public System.Collections.Generic.List<int> param {get{ return _param;}}
		public int element {get{ return _element;}}
		public int time {get{ return _time;}}
		public int interval_time {get{ return _interval_time;}}
		public System.Collections.Generic.List<int> reject_type {get{ return _reject_type;}}
		public System.Collections.Generic.List<int> reject_id {get{ return _reject_id;}}
		public int overly {get{ return _overly;}}
		public int overly_num {get{ return _overly_num;}}
		public int effect_type {get{ return _effect_type;}}
		public int icon {get{ return _icon;}}
	}
}
