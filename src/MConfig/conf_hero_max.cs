/*
 * JSON row type with maximum values for hp, mp and six other stats.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_hero_max{

		[JsonPropertyAttribute(PropertyName="id")]
		public int _id;	//id
		[JsonPropertyAttribute(PropertyName="hp")]
		public int _hp;	//最大生命值
		[JsonPropertyAttribute(PropertyName="mp")]
		public int _mp;	//最大法力值
		/// <summary>
		/// The key here is "att", as in conf_attr, while conf_hero uses "atk".
		/// </summary>
		[JsonPropertyAttribute(PropertyName="att")]
		public int _att;	//攻击力
		[JsonPropertyAttribute(PropertyName="def")]
		public int _def;	//防御力
		[JsonPropertyAttribute(PropertyName="spd")]
		public int _spd;	//速度
		[JsonPropertyAttribute(PropertyName="dex")]
		public int _dex;	//力量
		[JsonPropertyAttribute(PropertyName="vit")]
		public int _vit;	//体力
		[JsonPropertyAttribute(PropertyName="wis")]
		public int _wis;	//敏捷

		public int id {get{ return _id;}}
		public int hp {get{ return _hp;}}
		public int mp {get{ return _mp;}}
		public int att {get{ return _att;}}
		public int def {get{ return _def;}}
		public int spd {get{ return _spd;}}
		public int dex {get{ return _dex;}}
		public int vit {get{ return _vit;}}
		public int wis {get{ return _wis;}}
	}
}
