/// <summary>
/// プレイモード．一人プレイはファイルによって呼び名が違うため、同じ値の別名を持つ．
/// </summary>
public enum PlayMode {
	SINGLE_MODE = 0,
	SINGLE = SINGLE_MODE,
	STORY = SINGLE_MODE,
	UPDATE_MODE = SINGLE_MODE,
	BATTLE_NPC = SINGLE_MODE,
	BATTLE_MODE = 1,
	TUTORIAL = 2,
	COLLABO_MODE = 3,
}
