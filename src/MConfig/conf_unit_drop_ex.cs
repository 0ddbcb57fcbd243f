/*
 * Binds the same two int keys as conf_unit_drop, prize_id and pr, but as a distinct type with no
 * shared base.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace MConfig
{
    [JsonObject(MemberSerialization.OptIn)]
	public class conf_unit_drop_ex
	{
		[JsonProperty(PropertyName = "prize_id")]
		public int _prize_id;
		[JsonProperty(PropertyName = "pr")]
		public int _pr;

        public int prize_id { get { return _prize_id; } }
		public int pr { get { return _pr; } }
	}

}
