// Stand-in for NGUI (UISprite): a sprite widget; the sprite name and fill are kept, not rendered.
using UnityEngine;

public class UISprite : UIWidget
{
	string mSpriteName;
	float mFillAmount = 1f;

	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}
