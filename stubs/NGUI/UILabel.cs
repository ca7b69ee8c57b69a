// Stand-in for NGUI (UILabel): a text widget; the text is kept, not rendered.
public class UILabel : UIWidget
{
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}
