using System.Collections.Generic;

/// <summary>
/// 定数とマスターデータ．
/// </summary>
public static class CommonConst {

	/// <summary>
	/// レア度．配列の添字にするときは -1 する．
	/// </summary>
	public enum Rare {
		/// <summary>
		/// Values start at 1, so Rare - 1 indexes the name, sprite and coin lists; Epic (3) uses
		/// index 2.
		/// </summary>
		Common = 1,
		Rare = 2,
		Epic = 3,
		Legendary = 4,
	}

	/// <summary>
	/// スキル種類（SausageData.SkillType の番号）．
	/// </summary>
	public enum SkillType {
		/// <summary>
		/// 0 means no skill: S leaves the skill name empty and GetSkillText returns an empty
		/// string.
		/// </summary>
		None = 0,
		/// <summary>勝利時のコイン増加</summary>
		GetCoin = 1,
		/// <summary>与えるダメージ増加</summary>
		AttackUp = 2,
		/// <summary>パワーチャージ速度増加</summary>
		Charge = 3,
		/// <summary>受けるダメージ減少</summary>
		DamageDown = 4,
		/// <summary>勝利時のHP回復</summary>
		Heal = 5,
	}

	/// <summary>
	/// These three lists and BASE_UPDATE_COIN must keep four entries each, in Rare order.
	/// </summary>
	public static readonly string[] RARE_NAME = { "Common", "Rare", "Epic", "Legendary" };
	public static readonly string[] SPRITE_RARE_NAME = { "rank_common", "rank_rare", "rank_epic", "rank_legendary" };
	public static readonly string[] SPRITE_LARGE_RARE_NAME = { "rank_common_l", "rank_rare_l", "rank_epic_l", "rank_legendary_l" };

	/// <summary>レベル0からの強化に必要なコイン（レア度順）．レベルが上がるごとに倍になる</summary>
	public static readonly int[] BASE_UPDATE_COIN = { 100, 200, 400, 800 };

	/// <summary>I2 Localization の言語名</summary>
	public static readonly string[] LANGUAGE_LIST = { "English", "Japanese" };
	/// <summary>
	/// Pairs with LANGUAGE_LIST by index, so both lists must keep the same order.
	/// </summary>
	public static readonly string[] DISPLAY_LANGUAGE_LIST = { "English", "日本語" };

	/// <summary>タイトルでCSVから読み込む</summary>
	public static List<LoginBonusData> LOGIN_BONUS_LIST = new List<LoginBonusData>();
	public static List<NewsData> NEWS_LIST = new List<NewsData>();

	/// <summary>
	/// Normal stages: each GroupId from 1 to 3 has two backgrounds sharing one BGM.
	/// </summary>
	public static readonly BgData[] BG_DATA_LIST = {
		new BgData("bg_street_morning", "A Knights Tale", 0, 1),
		new BgData("bg_street_night", "A Knights Tale", 2, 1),
		new BgData("bg_forest_day", "Hero March", 1, 2),
		new BgData("bg_forest_evening", "Hero March", 0, 2),
		new BgData("bg_castle_day", "The Evil Emperor", 1, 3),
		new BgData("bg_castle_night", "The Evil Emperor", 2, 3),
	};

	/// <summary>
	/// Boss backgrounds, all GroupId 7.
	/// </summary>
	public static readonly BgData[] BG_DATA_BOSS_LIST = {
		new BgData("bg_volcano", "Massacre at the Abyss (Battle)", 2, 7),
		new BgData("bg_throne", "Massacre at the Abyss (Battle)", 1, 7),
	};

	/// <summary>
	/// Kept out of both lists, with its own GroupId 8.
	/// </summary>
	public static readonly BgData COLLABO_BG = new BgData("bg_stage", "Hero March", 1, 8);

	/// <summary>チュートリアルの相手（丸太）．SAUSAGE_DATA_LIST には入らない</summary>
	public static readonly SausageData TUTORIAL_LOG = new SausageData {
		No = 0, Name = "Log", Detail = "", Rare = Rare.Common, ShowType = 0, PrefabName = "",
		MaxHp = 150, Attack = 0, PowerChargeSpeed = 0, SwingPitch = 1f, DestroyCount = 8,
		SausageSkillName = "", HitSe1 = "Hit_01", HitSe2 = "Hit_09", NpcHpRate = 1f, NpcAttackRate = 1f,
	};

	/// <summary>
	/// 全ソーセージ．No, 名前, レア度, ShowType, HP, 攻撃力, チャージ速度, スキル種類, 発動条件, 条件値, スキル効果(%),
	/// 伝説の入手条件（コモン, レア, エピック, 伝説の所持数）．
	/// </summary>
	public static readonly SausageData[] SAUSAGE_DATA_LIST = {
		S(1, "Sausy", Rare.Common, 1, 221, 74, 70, 2, 2, 30, 25, 0, 0, 0, 0),
		S(2, "Bratto", Rare.Common, 1, 263, 68, 49, 0, 0, 0, 0, 0, 0, 0, 0),
		S(3, "Kielo", Rare.Common, 1, 285, 99, 51, 1, 0, 0, 20, 0, 0, 0, 0),
		S(4, "Wurstel", Rare.Common, 1, 226, 68, 77, 3, 2, 30, 50, 0, 0, 0, 0),
		S(5, "Frankie", Rare.Common, 1, 207, 67, 50, 5, 0, 0, 15, 0, 0, 0, 0),
		S(6, "Chorin", Rare.Common, 1, 235, 91, 49, 2, 1, 0, 20, 0, 0, 0, 0),
		S(7, "Bangor", Rare.Common, 1, 210, 70, 80, 4, 4, 0, 20, 0, 0, 0, 0),
		S(8, "Salsi", Rare.Common, 1, 234, 68, 52, 0, 0, 0, 0, 0, 0, 0, 0),
		S(9, "Knacko", Rare.Common, 1, 208, 68, 70, 2, 2, 30, 25, 0, 0, 0, 0),
		S(10, "Merguel", Rare.Common, 1, 186, 79, 47, 4, 2, 30, 25, 0, 0, 0, 0),
		S(11, "Lingus", Rare.Rare, 1, 281, 88, 68, 1, 0, 0, 20, 0, 0, 0, 0),
		S(12, "Boudo", Rare.Rare, 1, 263, 89, 84, 3, 2, 30, 50, 0, 0, 0, 0),
		S(13, "Cumbo", Rare.Rare, 1, 225, 116, 69, 5, 0, 0, 15, 0, 0, 0, 0),
		S(14, "Nduja", Rare.Rare, 1, 281, 91, 56, 2, 1, 0, 20, 0, 0, 0, 0),
		S(15, "Lapchon", Rare.Rare, 1, 284, 116, 90, 4, 4, 0, 20, 0, 0, 0, 0),
		S(16, "Andoul", Rare.Rare, 1, 234, 103, 56, 0, 0, 0, 0, 0, 0, 0, 0),
		S(17, "Toulo", Rare.Rare, 1, 280, 84, 86, 2, 2, 30, 25, 0, 0, 0, 0),
		S(18, "Weisso", Rare.Epic, 1, 247, 134, 68, 4, 2, 30, 25, 0, 0, 0, 0),
		S(19, "Krako", Rare.Epic, 1, 303, 138, 89, 1, 0, 0, 20, 0, 0, 0, 0),
		S(20, "Mortad", Rare.Epic, 1, 294, 115, 84, 3, 2, 30, 50, 0, 0, 0, 0),
		S(21, "Sobrasa", Rare.Epic, 1, 314, 124, 78, 5, 0, 0, 15, 0, 0, 0, 0),
		S(22, "Cabano", Rare.Epic, 1, 278, 110, 66, 2, 1, 0, 20, 0, 0, 0, 0),
		S(23, "Pepperon", Rare.Legendary, 1, 359, 159, 75, 4, 4, 0, 20, 3, 1, 0, 0),
		S(24, "Landjo", Rare.Legendary, 1, 280, 146, 79, 0, 0, 0, 0, 5, 2, 1, 0),
		S(25, "Chipolo", Rare.Legendary, 1, 337, 141, 81, 2, 2, 30, 25, 6, 3, 1, 0),
		S(26, "Bologno", Rare.Legendary, 1, 363, 138, 78, 4, 2, 30, 25, 8, 5, 3, 3),
		S(27, "Salami Rex", Rare.Common, 1, 257, 69, 52, 1, 0, 0, 20, 0, 0, 0, 0),
		S(28, "Longa", Rare.Rare, 1, 275, 106, 60, 3, 2, 30, 50, 0, 0, 0, 0),
		S(29, "Saucis", Rare.Epic, 1, 336, 116, 64, 5, 0, 0, 15, 0, 0, 0, 0),
		S(30, "Butifar", Rare.Common, 1, 242, 91, 47, 2, 1, 0, 20, 0, 0, 0, 0),
		S(31, "Kaszo", Rare.Rare, 1, 295, 84, 85, 4, 4, 0, 20, 0, 0, 0, 0),
		S(32, "Pylsa", Rare.Legendary, 1, 343, 160, 80, 0, 0, 0, 0, 8, 5, 3, 3),
		S(33, "Morcil", Rare.Common, 1, 223, 87, 76, 2, 2, 30, 25, 0, 0, 0, 0),
		S(34, "Corndo", Rare.Rare, 1, 284, 109, 54, 4, 2, 30, 25, 0, 0, 0, 0),
		S(35, "Vienno", Rare.Epic, 1, 347, 100, 72, 1, 0, 0, 20, 0, 0, 0, 0),
		S(36, "Lukani", Rare.Legendary, 1, 330, 154, 102, 3, 2, 30, 50, 10, 6, 4, 4),
		S(37, "Brenda", Rare.Epic, 1, 248, 98, 99, 5, 0, 0, 15, 0, 0, 0, 0),
		S(38, "Blackdog", Rare.Legendary, 0, 309, 151, 96, 2, 1, 0, 20, 10, 6, 4, 4),
		S(39, "Debrez", Rare.Common, 1, 267, 93, 63, 4, 4, 0, 20, 0, 0, 0, 0),
		S(40, "Kiritan", Rare.Rare, 1, 301, 104, 72, 0, 0, 0, 0, 0, 0, 0, 0),
		S(41, "Potatus", Rare.Epic, 1, 242, 124, 77, 2, 2, 30, 25, 0, 0, 0, 0),
		S(42, "Grilly", Rare.Common, 1, 201, 72, 76, 4, 2, 30, 25, 0, 0, 0, 0),
		S(43, "Smoko", Rare.Rare, 1, 217, 93, 68, 1, 0, 0, 20, 0, 0, 0, 0),
		S(44, "Hotto", Rare.Epic, 1, 256, 110, 80, 3, 2, 30, 50, 0, 0, 0, 0),
		S(45, "Jumbo", Rare.Legendary, 1, 320, 141, 65, 5, 0, 0, 15, 10, 7, 5, 5),
	};

	/// <summary>
	/// Only the table columns are passed in; every other field is derived from the rarity value r,
	/// 1 to 4.
	/// </summary>
	private static SausageData S(int no, string name, Rare rare, int showType, int hp, int attack, int chargeSpeed,
		int skillType, int conditionType, int conditionValue, int skillValue,
		int needCommon, int needRare, int needEpic, int needLegendary) {
		int r = (int)rare;
		// For Epic (r = 3): SwingPitch 1.2 - 0.3 = 0.9, DestroyCount 25, UpdateCount 5, Coin 20,
		// HitSe2 Hit_03, NpcHpRate 0.8, NpcAttackRate 0.6. A Common gets UpdateCount 3 and Coin
		// 10. No 5 loads Prefabs/Sausage/Sausage05, and skill 2 with condition 1 is named
		// SkillName2_1.
		return new SausageData {
			No = no, Name = name, Detail = name + ", a " + rare.ToString().ToLower() + " fighter with a crisp skin.", Rare = rare, ShowType = showType,
			PrefabName = "Prefabs/Sausage/Sausage" + no.ToString("00"),
			MaxHp = hp, Attack = attack, PowerChargeSpeed = chargeSpeed,
			SwingPitch = 1.2f - 0.1f * r, DestroyCount = 10 + 5 * r,
			SkillType = skillType, ConditionType = conditionType, ConditionValue = conditionValue, SkillValue = skillValue,
			SausageSkillName = skillType == 0 ? "" : "SkillName" + skillType + "_" + conditionType,
			UpdateCount = r < 3 ? 2 + r : 5, Coin = 5 + 5 * r,
			HitSe1 = "Hit_01", HitSe2 = r < 3 ? "Hit_09" : "Hit_03",
			AttackAction1 = "attack1", AttackAction2 = "attack2",
			Attack1MoveValue = 0f, Attack2MoveValue = 0.5f,
			NpcHpRate = 0.5f + 0.1f * r, NpcAttackRate = 0.3f + 0.1f * r,
			NeedCommonCount = needCommon, NeedRareCount = needRare, NeedEpicCount = needEpic, NeedLegendaryCount = needLegendary,
		};
	}
}
