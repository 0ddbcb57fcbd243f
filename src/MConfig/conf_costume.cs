/*
 * JSON row type for a costume piece: jobs, body part, quality and an unlock flag.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_costume{

		[JsonPropertyAttribute(PropertyName="id")]
		public int _id;	//ID
		/// <summary>
		/// This field stays null if the key is missing, so callers that iterate it depend on the
		/// JSON providing it.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="job")]
		public System.Collections.Generic.List<int> _job;	//职业(三个职业的性别可以根据具体的部位进行配置)
		[JsonPropertyAttribute(PropertyName="part")]
		public int _part;	//部位
		/// <summary>
		/// Quality is a plain int, so -1 passes through the loader like any other value.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="quality")]
		public int _quality;	//品质(无品质为-1)
		[JsonPropertyAttribute(PropertyName="default_unlock")]
		public int _default_unlock;	//是否默认解锁(0为默认解锁)

		public int id {get{ return _id;}}
		public System.Collections.Generic.List<int> job {get{ return _job;}}
		public int part {get{ return _part;}}
		public int quality {get{ return _quality;}}
		public int default_unlock {get{ return _default_unlock;}}
	}
}
