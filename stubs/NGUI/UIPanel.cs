// Stand-in for NGUI (UIPanel): the width of its view in UI units (settable by the host) and its alpha.
public class UIPanel : UIRect
{
	float mAlpha = 1f;

	public float width = 960f;

	public override float alpha { get { return mAlpha; } set { mAlpha = value; } }
}
