/// <summary>
/// お知らせデータ．CSV の1行をヘッダー名で読む（Day, Title, Message）．
/// </summary>
public class NewsData {
	public string Day;
	public string Title;
	public string Message;

	public void setData(string[] head, string[] column) {
		for(int i = 0; i < head.Length && i < column.Length; i++) {
			switch(head[i].Trim()) {
				case "Day":
					// Only Day is trimmed; Title and Message keep their spaces.
					Day = column[i].Trim();
					break;
				case "Title":
					Title = column[i];
					break;
				case "Message":
					Message = column[i];
					break;
			}
		}
	}
}
