/*
 * JSON row type for a hero or enemy: costume, unlock conditions, weapon, three talent slots, four
 * stats and nine appearance slot ids. It shares its stat and appearance fields with
 * conf_hero_default_ui, which has locked_icon where this type has unlock_conditions.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_hero{

		[JsonPropertyAttribute(PropertyName="id")]
		public int _id;	// 英雄（敌方）唯一标识符
		[JsonPropertyAttribute(PropertyName="costume")]
		public int _costume;	// 服装（敌方，BOSS配置）
		/// <summary>
		/// Each element is deserialized as a conf_hero_unlock holding a hero id and a level.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="unlock_conditions")]
		public System.Collections.Generic.List<conf_hero_unlock> _unlock_conditions;	//角色解锁条件
		[JsonPropertyAttribute(PropertyName="weapon")]
		public int _weapon;	// 武器（敌方）
		[JsonPropertyAttribute(PropertyName="exclusive")]
		public int _exclusive;	// 专属天赋（敌方）
		[JsonPropertyAttribute(PropertyName="exclusive1")]
		public int _exclusive1;	// 专属天赋1（敌方）
		[JsonPropertyAttribute(PropertyName="exclusive2")]
		public int _exclusive2;	// 专属天赋2（敌方）
		/// <summary>
		/// The JSON key here is "atk", while conf_attr and conf_hero_max use "att".
		/// </summary>
		[JsonPropertyAttribute(PropertyName="atk")]
		public int _atk;	// 攻击
		[JsonPropertyAttribute(PropertyName="def")]
		public int _def;	// 防御
		[JsonPropertyAttribute(PropertyName="spd")]
		public int _spd;	// 速度
		/// <summary>
		/// spt is a separate key from spd, so the two values are read independently.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="spt")]
		public int _spt;	// 运动速度
		/// <summary>
		/// From here on, each appearance slot is a single int id.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="bodySkin")]
		public int _bodySkin;	// 身体（敌方，BOSS配置）
		[JsonPropertyAttribute(PropertyName="headSkin")]
		public int _headSkin;	// 头部（敌方）
		[JsonPropertyAttribute(PropertyName="cloth")]
		public int _cloth;	//  上衣（敌方，BOSS配置）
		[JsonPropertyAttribute(PropertyName="hair")]
		public int _hair;	// 头发
		[JsonPropertyAttribute(PropertyName="hat")]
		public int _hat;	// 帽子（敌方，BOSS配置）
		[JsonPropertyAttribute(PropertyName="faceMask")]
		public int _faceMask;	// 面具
		[JsonPropertyAttribute(PropertyName="eyes")]
		public int _eyes;	// 眼睛
		[JsonPropertyAttribute(PropertyName="decoration")]
		public int _decoration;	// 装饰（敌方，BOSS配置）

		public int id {get{ return _id;}}
		public int costume {get{ return _costume;}}
		public System.Collections.Generic.List<conf_hero_unlock> unlock_conditions {get{ return _unlock_conditions;}}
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
