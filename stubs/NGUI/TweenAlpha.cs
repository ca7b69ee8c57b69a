// Stand-in for NGUI (TweenAlpha): tweens the alpha of the widget (or panel) on the same object.
using UnityEngine;

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = factor >= 1f ? to : from;
	}
}
