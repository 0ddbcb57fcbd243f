/*
 * JSON row type that maps a barrage id to a text id.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_chat{

		[JsonPropertyAttribute(PropertyName="id")]
		public int _id;	//弹幕编号
		/// <summary>
		/// BarrageManager passes this int to LanguageHelper.GetText to get the shown string.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="text")]
		public int _text;	//弹屏内容

		public int id {get{ return _id;}}
		public int text {get{ return _text;}}
	}
}
