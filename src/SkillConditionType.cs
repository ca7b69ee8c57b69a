/// <summary>
/// スキル発動条件（SausageData.ConditionType と比較する）．
/// 1 = 自分のフルパワー攻撃、2 = 自分の残りHPが ConditionValue % 以下、4 = フルパワー攻撃を受けたとき．
/// </summary>
public static class SkillConditionType {
	public const int GOING_HP = 2;
}
