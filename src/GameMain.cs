/// <summary>
/// シーン間で受け渡す状態．
/// </summary>
public static class GameMain {
	/// <summary>
	/// These are static, so their values persist across scene loads until the app restarts.
	/// </summary>
	public static PlayMode playMode = PlayMode.SINGLE_MODE;
	public static GameMode gameMode = GameMode.NORMAL;
	/// <summary>SAUSAGE_DATA_LIST の添字（0始まり）</summary>
	public static int player1Sausage = 0;
	/// <summary>
	/// Index 1, that is No 2.
	/// </summary>
	public static int player2Sausage = 1;
	/// <summary>ガチャで出すソーセージの添字（0始まり）．-1 は通常の有料ガチャ</summary>
	public static int sausageGachaGetNo = -1;
	public static string prevScene = "Title";
	public static bool isCreditRoll = false;
	public static bool isLoginBonus = false;
	public static bool isClear = false;
	public static bool isMasterLoad = false;
	public static int loginBonuTreasureCoin = 0;
}
