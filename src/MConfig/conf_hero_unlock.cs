/*
 * JSON row type holding a hero id and a level; it is the element type of
 * conf_hero.unlock_conditions.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_hero_unlock{

		[JsonPropertyAttribute(PropertyName="id")]
		public int _id;	//英雄id
		[JsonPropertyAttribute(PropertyName="lv")]
		public int _lv;	//英雄等级

		public int id {get{ return _id;}}
		public int lv {get{ return _lv;}}
	}
}
