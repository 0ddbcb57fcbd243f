/*
 * JSON row type that links a job and a level to an attribute id.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_hero_lv{

		/// <summary>
		/// Both id and attr_id carry the same existing comment, but they are read from different
		/// JSON keys.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="id")]
		public int _id;	//属性Id
		[JsonPropertyAttribute(PropertyName="job_id")]
		public int _job_id;	//职业Id
		[JsonPropertyAttribute(PropertyName="lv")]
		public int _lv;	//等级
		[JsonPropertyAttribute(PropertyName="attr_id")]
		public int _attr_id;	//属性Id

		public int id {get{ return _id;}}
		public int job_id {get{ return _job_id;}}
		public int lv {get{ return _lv;}}
		public int attr_id {get{ return _attr_id;}}
	}
}
