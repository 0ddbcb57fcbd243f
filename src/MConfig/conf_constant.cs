/*
 * JSON row type holding one float value per id.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_constant{

		[JsonPropertyAttribute(PropertyName="id")]
		public int _id;	//id
		/// <summary>
		/// Json.NET also accepts a JSON integer here and converts it to float.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="value")]
		public float _value;	//描述

		public int id {get{ return _id;}}
		public float value {get{ return _value;}}
	}
}
