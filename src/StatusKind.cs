/// <summary>
/// CalcValue treats any kind other than ATTACK and CHARGE_SPEED as HP.
/// </summary>
public enum StatusKind {
	HP,
	CHARGE_SPEED,
	ATTACK,
}
