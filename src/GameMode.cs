/// <summary>
/// ゲームモード．NORMAL と UPDATE はリーダーボードIDの添字になる．
/// </summary>
public enum GameMode {
	NORMAL = 0,
	UPDATE = 1,
	TUTORIAL = 2,
}
