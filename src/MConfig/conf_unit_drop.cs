/*
 * Maps a prize_id and pr pair of ints. conf_item_weapon.buff and conf_new_monster.bullet_buff are
 * built from objects of this shape.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_unit_drop
	{
		[JsonProperty(PropertyName = "prize_id")]
		public int _prize_id;
		[JsonProperty(PropertyName = "pr")]
		public int _pr;

        public int prize_id { get { return _prize_id; } }
		public int pr { get { return _pr; } }
	}

}
