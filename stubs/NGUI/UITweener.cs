// Stand-in for NGUI (UITweener): base of the tweens; no animation runs, the end value is applied at once.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style { Once, Loop, PingPong }

	public Style style = Style.Once;
	public float duration = 1f;

	// Applies the value at factor 0 (from) or 1 (to).
	protected abstract void OnUpdate(float factor, bool isFinished);

	public void ResetToBeginning()
	{
		OnUpdate(0f, false);
	}

	public void PlayForward()
	{
		enabled = true;
		OnUpdate(1f, true);
	}
}
