using System;
using System.Collections.Generic;

/// <summary>
/// ログインボーナス期間データ．CSV の1行をヘッダー名で読む（Id, StartDate, EndDate, Kind1, Value1, Kind2, Value2, ...）．
/// </summary>
public class LoginBonusData {
	public int Id;
	public DateTime StartDate;
	public DateTime EndDate;
	public LoginBonusType[] Kind;
	public int[] Value;

	/// <summary>受け取れる日数</summary>
	public int GetMaxShowCount() {
		return Kind.Length;
	}

	public void setData(string[] head, string[] column) {
		List<LoginBonusType> kinds = new List<LoginBonusType>();
		List<int> values = new List<int>();
		// Only columns present in both the header and the row are read.
		for(int i = 0; i < head.Length && i < column.Length; i++) {
			string value = column[i].Trim();
			switch(head[i].Trim()) {
				case "Id":
					Id = int.Parse(value);
					break;
				case "StartDate":
					StartDate = DateTime.Parse(value);
					break;
				case "EndDate":
					EndDate = DateTime.Parse(value);
					break;
				default:
					// Kinds and values keep column order, so Kind2 pairs with Value2 only if the
					// CSV lists them in matching order.
					if(head[i].StartsWith("Kind")) {
						kinds.Add((LoginBonusType)int.Parse(value));
					} else if(head[i].StartsWith("Value")) {
						values.Add(int.Parse(value));
					}
					break;
			}
		}
		Kind = kinds.ToArray();
		Value = values.ToArray();
	}
}
