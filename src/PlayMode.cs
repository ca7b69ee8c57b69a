/// <summary>
/// プレイモード．
/// </summary>
public enum PlayMode {
	SINGLE_MODE = 0,
	BATTLE_MODE = 1,
	TUTORIAL = 2,
	COLLABO_MODE = 3,
}
