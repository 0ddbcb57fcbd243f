/*
 * Maps one monster wiki record from JSON. All five fields, including name and description, are
 * ints rather than strings. They are bound by opt-in attributes and exposed through getters that
 * return 0 for absent keys.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_monster_wiki
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "model")]
		public int _model;
		[JsonProperty(PropertyName = "name")]
		public int _name;
		[JsonProperty(PropertyName = "icon")]
		public int _icon;
		[JsonProperty(PropertyName = "description")]
		public int _description;

        public int id { get { return _id; } }
		public int model { get { return _model; } }
		public int name { get { return _name; } }
		public int icon { get { return _icon; } }
		public int description { get { return _description; } }
	}

}
