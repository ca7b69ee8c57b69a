/// <summary>
/// ログインボーナスの報酬種類．CSV には数値で書く．
/// </summary>
public enum LoginBonusType {
	COIN = 0,
	SAUSAGE = 1,
	SAUSAGE_RARE_RANDOM_1 = 2,
	SAUSAGE_RARE_RANDOM_2 = 3,
}
