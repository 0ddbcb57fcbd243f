/*
 * Maps one player skill record from JSON with opt-in binding. The scalar settings are ints, while
 * param is a list of floats and text_param a list of ints.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_player_skill
	{
		[JsonProperty(PropertyName = "id")]
		public int _id;
		[JsonProperty(PropertyName = "skill_type")]
		public int _skill_type;
		[JsonProperty(PropertyName = "button_type")]
		public int _button_type;
		[JsonProperty(PropertyName = "prefab_id")]
		public int _prefab_id;
		[JsonProperty(PropertyName = "cost")]
		public int _cost;
		[JsonProperty(PropertyName = "cd")]
		public int _cd;
		[JsonProperty(PropertyName = "time")]
		public int _time;
		/// <summary>
		/// These are floats, so fractional JSON values survive here, unlike in text_param. The
		/// getter hands out this list instance, so edits through it change the record.
		/// </summary>
		[JsonProperty(PropertyName = "param")]
		public List<float> _param;
		[JsonProperty(PropertyName = "text_param")]
		public List<int> _text_param;

        public int id { get { return _id; } }
		public int skill_type { get { return _skill_type; } }
		public int button_type { get { return _button_type; } }
		public int prefab_id { get { return _prefab_id; } }
		public int cost { get { return _cost; } }
		public int cd { get { return _cd; } }
		public int time { get { return _time; } }
		public List<float> param { get { return _param; } }
		public List<int> text_param { get { return _text_param; } }
	}

}
