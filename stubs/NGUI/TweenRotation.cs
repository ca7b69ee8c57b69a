// Stand-in for NGUI (TweenRotation): tweens the local euler angles from `from` to `to`.
using UnityEngine;

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localEulerAngles = factor >= 1f ? to : from;
	}
}
