/*
 * Declares one static ConfigTable per game data table, each keyed by int, and InitConfig creates
 * every table and registers it through ConfigBase.AddConfig. Other classes read rows through these
 * properties; BagData, for example, checks Config.item and Config.item_weapon with ContansKey
 * before indexing them. The properties stay null until InitConfig runs, so it must be called
 * before any table is read.
 */
using Newtonsoft.Json;
namespace MConfig
{
	/// <summary>
	/// Internal, so only code in this assembly can read the tables.
	/// </summary>
	internal class Config : ConfigBase
	{
		/// <summary>
		/// All state is static, so creating an instance loads nothing.
		/// </summary>
		public Config()
		{

		}
		/// <summary>
		/// The private setter means only Config itself assigns a table, which happens in
		/// InitConfig.
		/// </summary>
		public static ConfigTable<int, conf_armor_sub_attr> armor_sub_attr { get;private set; }
		public static ConfigTable<int, conf_attr> attr { get;private set; }
		public static ConfigTable<int, conf_black_market> black_market { get;private set; }
		public static ConfigTable<int, conf_black_market_drop> black_market_drop { get;private set; }
		public static ConfigTable<int, conf_black_market_storage> black_market_storage { get;private set; }
		public static ConfigTable<int, conf_buff> buff { get;private set; }
		public static ConfigTable<int, conf_bullet> bullet { get;private set; }
		public static ConfigTable<int, conf_chat> chat { get;private set; }
		public static ConfigTable<int, conf_constant> constant { get;private set; }
		public static ConfigTable<int, conf_costume> costume { get;private set; }
		public static ConfigTable<int, conf_dungeon> dungeon { get;private set; }
		public static ConfigTable<int, conf_exp> exp { get;private set; }
		public static ConfigTable<int, conf_hero> hero { get;private set; }
		public static ConfigTable<int, conf_hero_default_ui> hero_default_ui { get;private set; }
		public static ConfigTable<int, conf_hero_lv> hero_lv { get;private set; }
		public static ConfigTable<int, conf_hero_max> hero_max { get;private set; }
		/// <summary>
		/// Row type conf_item; BagData reads type and equip_class from these rows to decide which
		/// slot and which role an item fits.
		/// </summary>
		public static ConfigTable<int, conf_item> item { get;private set; }
		/// <summary>
		/// Keyed by weapon item id; BagData reads energy and the per-star skill array from these
		/// rows.
		/// </summary>
		public static ConfigTable<int, conf_item_weapon> item_weapon { get;private set; }
		public static ConfigTable<int, conf_job_class_lang> job_class_lang { get;private set; }
		public static ConfigTable<int, conf_language_cn> language_cn { get;private set; }
		public static ConfigTable<int, conf_level> level { get;private set; }
		public static ConfigTable<int, conf_loading_tips> loading_tips { get;private set; }
		public static ConfigTable<int, conf_mall> mall { get;private set; }
		public static ConfigTable<int, conf_mall_item> mall_item { get;private set; }
		public static ConfigTable<int, conf_monster_wiki> monster_wiki { get;private set; }
		public static ConfigTable<int, conf_new_monster> new_monster { get;private set; }
		public static ConfigTable<int, conf_player_skill> player_skill { get;private set; }
		public static ConfigTable<int, conf_prize> prize { get;private set; }
		public static ConfigTable<int, conf_quality_lang> quality_lang { get;private set; }
		public static ConfigTable<int, conf_skill> skill { get;private set; }
		public static ConfigTable<int, conf_skill_upgrade_cost> skill_upgrade_cost { get;private set; }
		public static ConfigTable<int, conf_task> task { get;private set; }
		public static ConfigTable<int, conf_task_level> task_level { get;private set; }
		public static ConfigTable<int, conf_weapon_upgrade_cost> weapon_upgrade_cost { get;private set; }
		
		/// <summary>
		/// Each line assigns the new table and passes that same object to AddConfig, because an
		/// assignment expression yields the assigned value, so the property and the registered
		/// table are one instance. Calling InitConfig again replaces every property with a fresh
		/// table and calls AddConfig again.
		/// </summary>
		public static void InitConfig()
		{
			// The string given to each constructor is the table's name and matches the property
			// name; a new table needs a property above and a line here.
			AddConfig(armor_sub_attr = new ConfigTable<int, conf_armor_sub_attr>("armor_sub_attr"));
			AddConfig(attr = new ConfigTable<int, conf_attr>("attr"));
			AddConfig(black_market = new ConfigTable<int, conf_black_market>("black_market"));
			AddConfig(black_market_drop = new ConfigTable<int, conf_black_market_drop>("black_market_drop"));
			AddConfig(black_market_storage = new ConfigTable<int, conf_black_market_storage>("black_market_storage"));
			AddConfig(buff = new ConfigTable<int, conf_buff>("buff"));
			AddConfig(bullet = new ConfigTable<int, conf_bullet>("bullet"));
			AddConfig(chat = new ConfigTable<int, conf_chat>("chat"));
			AddConfig(constant = new ConfigTable<int, conf_constant>("constant"));
			AddConfig(costume = new ConfigTable<int, conf_costume>("costume"));
			AddConfig(dungeon = new ConfigTable<int, conf_dungeon>("dungeon"));
			AddConfig(exp = new ConfigTable<int, conf_exp>("exp"));
			AddConfig(hero = new ConfigTable<int, conf_hero>("hero"));
			AddConfig(hero_default_ui = new ConfigTable<int, conf_hero_default_ui>("hero_default_ui"));
			AddConfig(hero_lv = new ConfigTable<int, conf_hero_lv>("hero_lv"));
			AddConfig(hero_max = new ConfigTable<int, conf_hero_max>("hero_max"));
			AddConfig(item = new ConfigTable<int, conf_item>("item"));
			AddConfig(item_weapon = new ConfigTable<int, conf_item_weapon>("item_weapon"));
			AddConfig(job_class_lang = new ConfigTable<int, conf_job_class_lang>("job_class_lang"));
			AddConfig(language_cn = new ConfigTable<int, conf_language_cn>("language_cn"));
			AddConfig(level = new ConfigTable<int, conf_level>("level"));
			AddConfig(loading_tips = new ConfigTable<int, conf_loading_tips>("loading_tips"));
			AddConfig(mall = new ConfigTable<int, conf_mall>("mall"));
			AddConfig(mall_item = new ConfigTable<int, conf_mall_item>("mall_item"));
			AddConfig(monster_wiki = new ConfigTable<int, conf_monster_wiki>("monster_wiki"));
			AddConfig(new_monster = new ConfigTable<int, conf_new_monster>("new_monster"));
			AddConfig(player_skill = new ConfigTable<int, conf_player_skill>("player_skill"));
			AddConfig(prize = new ConfigTable<int, conf_prize>("prize"));
			AddConfig(quality_lang = new ConfigTable<int, conf_quality_lang>("quality_lang"));
			AddConfig(skill = new ConfigTable<int, conf_skill>("skill"));
			AddConfig(skill_upgrade_cost = new ConfigTable<int, conf_skill_upgrade_cost>("skill_upgrade_cost"));
			AddConfig(task = new ConfigTable<int, conf_task>("task"));
			AddConfig(task_level = new ConfigTable<int, conf_task_level>("task_level"));
			AddConfig(weapon_upgrade_cost = new ConfigTable<int, conf_weapon_upgrade_cost>("weapon_upgrade_cost"));
		}
	}
}
