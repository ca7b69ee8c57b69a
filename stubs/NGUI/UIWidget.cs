// Stand-in for NGUI (UIWidget): colour, alpha and size of a UI element; nothing is drawn.
using UnityEngine;

public class UIWidget : UIRect
{
	Color mColor = Color.white;
	int mWidth = 100;
	int mHeight = 100;

	public Color color { get { return mColor; } set { mColor = value; } }

	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

	public int width { get { return mWidth; } set { mWidth = value; } }

	public int height { get { return mHeight; } set { mHeight = value; } }

	// No atlas art here: the widget keeps the size it was given.
	public virtual void MakePixelPerfect() { }
}
