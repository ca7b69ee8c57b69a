/// <summary>
/// スキル種類（SausageData.SkillType と比較する）．CommonConst.SkillType と同じ番号．
/// </summary>
public static class SkillType {
	public const int CHARGE = (int)CommonConst.SkillType.Charge;
}
