/*
 * JSON row type for bullet settings: damage, count, speed, acceleration, lifetime and a
 * penetration flag.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_bullet{

		[JsonPropertyAttribute(PropertyName="bulletid")]
		public int _bulletid;	//子弹id
		[JsonPropertyAttribute(PropertyName="damage")]
		public int _damage;	//伤害
		/// <summary>
		/// This is a plain int; the loader checks no range or value.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="number")]
		public int _number;	//子弹数量(也是同时发射的数量),0 is null
		[JsonPropertyAttribute(PropertyName="speed")]
		public int _speed;	//速度
		[JsonPropertyAttribute(PropertyName="acceleration")]
		public int _acceleration;	//加速度
		[JsonPropertyAttribute(PropertyName="lifetime")]
		public int _lifetime;	//生存时间
		/// <summary>
		/// This flag is stored as an int, so the JSON must supply a number here.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="ispenetrable")]
		public int _ispenetrable;	//是否穿透

		public int bulletid {get{ return _bulletid;}}
		public int damage {get{ return _damage;}}
		public int number {get{ return _number;}}
		public int speed {get{ return _speed;}}
		public int acceleration {get{ return _acceleration;}}
		public int lifetime {get{ return _lifetime;}}
		public int ispenetrable {get{ return _ispenetrable;}}
	}
}
