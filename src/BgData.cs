/// <summary>
/// バトル背景データ．Time は点けるライトの番号、GroupId 7 はボス用．
/// </summary>
public class BgData {
	public string Name;
	public string Bgm;
	public int Time;
	/// <summary>
	/// 1 to 3 for normal stages, 7 for bosses, 8 for the collabo stage.
	/// </summary>
	public int GroupId;

	public BgData(string name, string bgm, int time, int groupId) {
		Name = name;
		Bgm = bgm;
		Time = time;
		GroupId = groupId;
	}
}
