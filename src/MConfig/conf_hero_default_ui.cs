/*
 * JSON row type for the default hero display: locked icon, costume, weapon, three talent slots,
 * four stats and nine appearance slot ids.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_hero_default_ui{

		[JsonPropertyAttribute(PropertyName="id")]
		public int _id;	// 唯一标识符
		/// <summary>
		/// This is the one field that conf_hero lacks, and it has no unlock_conditions list.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="locked_icon")]
		public int _locked_icon;	// 上锁后头像
		[JsonPropertyAttribute(PropertyName="costume")]
		public int _costume;	//服装
		[JsonPropertyAttribute(PropertyName="weapon")]
		public int _weapon;	// 武器
		[JsonPropertyAttribute(PropertyName="exclusive")]
		public int _exclusive;	// 专属天赋
		[JsonPropertyAttribute(PropertyName="exclusive1")]
		public int _exclusive1;	// 专属天赋1
		[JsonPropertyAttribute(PropertyName="exclusive2")]
		public int _exclusive2;	// 专属天赋2
		/// <summary>
		/// The stat keys are "atk", "def", "spd" and "spt", the same as in conf_hero.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="atk")]
		public int _atk;	// 攻击
		[JsonPropertyAttribute(PropertyName="def")]
		public int _def;	// 防御
		[JsonPropertyAttribute(PropertyName="spd")]
		public int _spd;	// 速度
		[JsonPropertyAttribute(PropertyName="spt")]
		public int _spt;	// 运动速度
		/// <summary>
		/// An appearance slot missing from the JSON is left at 0 by Json.NET.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="bodySkin")]
		public int _bodySkin;	// 身体
		[JsonPropertyAttribute(PropertyName="headSkin")]
		public int _headSkin;	// 头部
		[JsonPropertyAttribute(PropertyName="cloth")]
		public int _cloth;	//  上衣
		[JsonPropertyAttribute(PropertyName="hair")]
		public int _hair;	// 头发
		[JsonPropertyAttribute(PropertyName="hat")]
		public int _hat;	// 帽子
		[JsonPropertyAttribute(PropertyName="faceMask")]
		public int _faceMask;	// 面具
		[JsonPropertyAttribute(PropertyName="eyes")]
		public int _eyes;	// 眼睛
		[JsonPropertyAttribute(PropertyName="decoration")]
		public int _decoration;	// 装饰

		public int id {get{ return _id;}}
		public int locked_icon {get{ return _locked_icon;}}
		public int costume {get{ return _costume;}}
		public int weapon {get{ return _weapon;}}
		public int exclusive {get{ return _exclusive;}}
		public int exclusive1 {get{ return _exclusive1;}}
		public int exclusive2 {get{ return _exclusive2;}}
		public int atk {get{ return _atk;}}
		public int def {get{ return _def;}}
		public int spd {get{ return _spd;}}
		public int spt {get{ return _spt;}}
		public int bodySkin {get{ return _bodySkin;}}
		public int headSkin {get{ return _headSkin;}}
		public int cloth {get{ return _cloth;}}
		public int hair {get{ return _hair;}}
		public int hat {get{ return _hat;}}
		public int faceMask {get{ return _faceMask;}}
		public int eyes {get{ return _eyes;}}
		public int decoration {get{ return _decoration;}}
	}
}
