/*
 * JSON row type for one dungeon level: start coordinates, event and circle lists, treasure count,
 * and normal and elite area id lists.
 */
using Newtonsoft.Json;

namespace MConfig
{
	[JsonObject(MemberSerialization.OptIn)]
	public class conf_dungeon{

		[JsonPropertyAttribute(PropertyName="key")]
		public int _key;	//层面
		/// <summary>
		/// x and y are floats, unlike the other fields, and together they give one start position.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="x")]
		public float _x;	//起始坐标
		[JsonPropertyAttribute(PropertyName="y")]
		public float _y;	//起始坐标
		/// <summary>
		/// event_count and circle_number are lists, while treasure_number is a single int.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="event_count")]
		public System.Collections.Generic.List<int> _event_count;	//事件数量
		[JsonPropertyAttribute(PropertyName="circle_number")]
		public System.Collections.Generic.List<int> _circle_number;	//圈数
		[JsonPropertyAttribute(PropertyName="treasure_number")]
		public int _treasure_number;	//宝箱数量
		/// <summary>
		/// Json.NET leaves these area lists null when their keys are missing from the JSON.
		/// </summary>
		[JsonPropertyAttribute(PropertyName="monster_area_ids")]
		public System.Collections.Generic.List<int> _monster_area_ids;	//普通区域范围
		[JsonPropertyAttribute(PropertyName="rank_monster_area_ids")]
		public System.Collections.Generic.List<int> _rank_monster_area_ids;	//精英区域范围

		public int key {get{ return _key;}}
		public float x {get{ return _x;}}
		public float y {get{ return _y;}}
		public System.Collections.Generic.List<int> event_count {get{ return _event_count;}}
		public System.Collections.Generic.List<int> circle_number {get{ return _circle_number;}}
		public int treasure_number {get{ return _treasure_number;}}
		public System.Collections.Generic.List<int> monster_area_ids {get{ return _monster_area_ids;}}
		public System.Collections.Generic.List<int> rank_monster_area_ids {get{ return _rank_monster_area_ids;}}
	}
}
