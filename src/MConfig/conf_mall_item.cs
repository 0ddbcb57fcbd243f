/*
 * Maps a JSON record holding conf_mall's four int keys plus describe, title and iconId. Json.NET
 * binds only the attributed fields.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_mall_item
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "item")]
		public int _item;
		[JsonProperty(PropertyName = "val")]
		public int _val;
		[JsonProperty(PropertyName = "cost")]
		public int _cost;
		[JsonProperty(PropertyName = "describe")]
		public string _describe;
		[JsonProperty(PropertyName = "title")]
		public string _title;
		/// <summary>
		/// This JSON key is camel-case iconId, unlike the snake_case keys used elsewhere. Renaming
		/// the attribute to match the others would stop it binding to data written as iconId.
		/// </summary>
		[JsonProperty(PropertyName = "iconId")]
		public int _iconId;

        public int id { get { return _id; } }
		public int item { get { return _item; } }
		public int val { get { return _val; } }
		public int cost { get { return _cost; } }
		public string describe { get { return _describe; } }
		public string title { get { return _title; } }
		public int iconId { get { return _iconId; } }
	}

}
