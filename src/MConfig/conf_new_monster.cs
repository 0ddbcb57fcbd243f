/*
 * Maps one monster record from JSON through opt-in binding. The identifying key is monsterid
 * rather than id, and alongside the scalar stats the record carries two bullet-related lists.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Collections.Generic;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_new_monster
	{
		/// <summary>
		/// This JSON key has no underscore, unlike model_id below, and the attribute must keep that
		/// spelling to bind.
		/// </summary>
		[JsonProperty(PropertyName = "monsterid")]
		public int _monsterid;
		[JsonProperty(PropertyName = "model_id")]
		public int _model_id;
		[JsonProperty(PropertyName = "name")]
		public int _name;
		[JsonProperty(PropertyName = "level")]
		public int _level;
		[JsonProperty(PropertyName = "type")]
		public int _type;
		[JsonProperty(PropertyName = "hp")]
		public int _hp;
		[JsonProperty(PropertyName = "bullet_damage")]
		public List<int> _bullet_damage;
		/// <summary>
		/// Parsed as an array of arrays of conf_unit_drop objects, so each inner array groups
		/// several prize_id and pr pairs. An inner JSON array may be empty.
		/// </summary>
		[JsonProperty(PropertyName = "bullet_buff")]
		public List<List<conf_unit_drop>> _bullet_buff;
		[JsonProperty(PropertyName = "def")]
		public int _def;
		[JsonProperty(PropertyName = "element")]
		public int _element;
		/// <summary>
		/// water, fire and wood are floats, so fractional values from the JSON keep their fraction,
		/// while element beside them is an int.
		/// </summary>
		[JsonProperty(PropertyName = "water")]
		public float _water;
		[JsonProperty(PropertyName = "fire")]
		public float _fire;
		[JsonProperty(PropertyName = "wood")]
		public float _wood;
		[JsonProperty(PropertyName = "exp")]
		public int _exp;

        public int monsterid { get { return _monsterid; } }
		public int model_id { get { return _model_id; } }
		public int name { get { return _name; } }
		public int level { get { return _level; } }
		public int type { get { return _type; } }
		public int hp { get { return _hp; } }
		public List<int> bullet_damage { get { return _bullet_damage; } }
		public List<List<conf_unit_drop>> bullet_buff { get { return _bullet_buff; } }
		public int def { get { return _def; } }
		public int element { get { return _element; } }
		public float water { get { return _water; } }
		public float fire { get { return _fire; } }
		public float wood { get { return _wood; } }
		public int exp { get { return _exp; } }
	}

}
