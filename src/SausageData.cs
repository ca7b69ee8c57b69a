using System;

/// <summary>
/// ソーセージ（キャラクター）のマスターデータ．No は1始まりで、SAUSAGE_DATA_LIST の添字は No - 1．
/// </summary>
[Serializable]
public class SausageData {

	/// <summary>レベル1つごとのスキル効果(%)の上昇値</summary>
	public const int SKILL_UP_VALUE = 2;

	/// <summary>レベル1つごとの能力値の上昇率</summary>
	public const float UPDATE_RATE = 0.1f;

	public int No;
	public string Name;
	public string Detail;
	public CommonConst.Rare Rare;
	/// <summary>1 = 表示・抽選対象</summary>
	public int ShowType;
	public string PrefabName;
	public int MaxHp;
	public int Attack;
	public int PowerChargeSpeed;
	public float SwingPitch;
	public int DestroyCount;
	public int SkillType;
	public int ConditionType;
	public int ConditionValue;
	/// <summary>レベル0のスキル効果(%)</summary>
	public int SkillValue;
	public string SausageSkillName;
	/// <summary>最大レベル</summary>
	public int UpdateCount;
	/// <summary>倒したときのコイン</summary>
	public int Coin;
	public string HitSe1;
	public string HitSe2;
	public string AttackAction1;
	public string AttackAction2;
	public float Attack1MoveValue;
	public float Attack2MoveValue;
	public float NpcHpRate;
	public float NpcAttackRate;
	public int NeedCommonCount;
	public int NeedRareCount;
	public int NeedEpicCount;
	public int NeedLegendaryCount;

	/// <summary>育成モードではプレイヤーのレベルの値、それ以外は基本値</summary>
	public int CalcMaxHp {
		get { return CalcPlayerValue(StatusKind.HP); }
	}

	public int CalcAttack {
		get { return CalcPlayerValue(StatusKind.ATTACK); }
	}

	public int CalcPowerChargeSpeed {
		get { return CalcPlayerValue(StatusKind.CHARGE_SPEED); }
	}

	public int CalcNpcMaxHp(int lv) {
		return CalcNpcValue(StatusKind.HP, lv);
	}

	public int CalcNpcAttack(int lv) {
		return CalcNpcValue(StatusKind.ATTACK, lv);
	}

	public int CalcNpcPowerChargeSpeed(int lv) {
		return CalcNpcValue(StatusKind.CHARGE_SPEED, lv);
	}

	/// <summary>
	/// スキル効果(%)．育成モードのプレイヤーは保存されたレベル、それ以外は npcLv のレベルで計算する．
	/// </summary>
	public int CalcSkillValue(bool isPlayer, int npcLv = 0) {
		int lv = isPlayer ? PlayerLevel() : npcLv;
		// isPlayer true ignores npcLv. SkillValue 25 at level 3 gives 25 + 3 × 2 = 31.
		return SkillValue + lv * SKILL_UP_VALUE;
	}

	/// <summary>
	/// レベル lv の能力値．レベル1つごとに基本値の UPDATE_RATE 分伸びる．
	/// </summary>
	public int CalcValue(StatusKind kind, int lv) {
		// HP is the fallback, so any kind other than ATTACK and CHARGE_SPEED reads MaxHp.
		int baseValue = MaxHp;
		if(kind == StatusKind.ATTACK) {
			baseValue = Attack;
		} else if(kind == StatusKind.CHARGE_SPEED) {
			baseValue = PowerChargeSpeed;
		}
		// Growth is on the base value, not compounded: Sausy's HP at level 3 is 221 × 1.3 = 287.3,
		// which rounds to 287.
		return UnityEngine.Mathf.RoundToInt(baseValue * (1f + UPDATE_RATE * lv));
	}

	private int CalcPlayerValue(StatusKind kind) {
		return CalcValue(kind, PlayerLevel());
	}

	/// <summary>育成モードではプレイヤーの保存されたレベル、それ以外は0</summary>
	private int PlayerLevel() {
		return GameMain.gameMode == GameMode.UPDATE ? PlayerData.Instance.GetSausageLevel(No) : 0;
	}

	private int CalcNpcValue(StatusKind kind, int lv) {
		// Outside training mode an NPC uses level 0, whatever lv is passed.
		return CalcValue(kind, GameMain.gameMode == GameMode.UPDATE ? lv : 0);
	}
}
