/*
 * Maps one item record from JSON with Json.NET. Under OptIn, only the fields carrying JsonProperty
 * are read or written, each bound to the key named in its attribute. The get-only properties below
 * return those fields unchanged. A key absent from the JSON leaves its int field at 0 and its list
 * field null.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_item
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "name")]
		public int _name;
		[JsonProperty(PropertyName = "description")]
		public int _description;
		[JsonProperty(PropertyName = "icon")]
		public int _icon;
		[JsonProperty(PropertyName = "type")]
		public int _type;
		[JsonProperty(PropertyName = "quality")]
		public int _quality;
		[JsonProperty(PropertyName = "lv")]
		public int _lv;
		[JsonProperty(PropertyName = "equip_class")]
		public List<int> _equip_class;
		[JsonProperty(PropertyName = "param")]
		public List<int> _param;
		[JsonProperty(PropertyName = "attr_id")]
		public int _attr_id;
		[JsonProperty(PropertyName = "price")]
		public int _price;

        public int id { get { return _id; } }
		public int name { get { return _name; } }
		public int description { get { return _description; } }
		public int icon { get { return _icon; } }
		public int type { get { return _type; } }
		public int quality { get { return _quality; } }
		public int lv { get { return _lv; } }
		public List<int> equip_class { get { return _equip_class; } }
		public List<int> param { get { return _param; } }
		public int attr_id { get { return _attr_id; } }
		public int price { get { return _price; } }
	}

}
