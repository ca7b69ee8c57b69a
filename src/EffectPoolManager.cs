/*
 * Hands out inactive hit-effect objects from the public HitEffect list. Callers position the
 * returned object and activate it, which keeps it from being handed out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffectPoolManager : ManagerBase<EffectPoolManager>
{
	public enum EffectKind
	{
		HIT_EFFECT,
	}

	public List<GameObject> HitEffect;

	public override void Init()
	{

	}

	public override void InitFinished()
	{

	}

	/// <summary>
	/// 使用可能なエフェクトオブジェクトを返す
	/// </summary>
	/// <returns>
	/// エフェクトオブジェクト
	/// </returns>
	public GameObject GetEffectObject(EffectKind kind)
	{
		List<GameObject> effectList = null;
		switch (kind)
		{
			case EffectKind.HIT_EFFECT: effectList = HitEffect; break;
			default: break;
		}

		// The first inactive entry is returned. When every entry is active, it logs a warning and
		// returns null.
		for (int i = 0; i < effectList.Count; i++)
		{
			if (effectList[i].activeSelf == false)
			{
				return effectList[i];
			}
		}

		Debug.LogWarning(kind + "のエフェクトが足りない");
		return null;
	}
}
