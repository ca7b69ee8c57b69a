using UnityEngine;

/// <summary>
/// Transform の一部の値だけを変える拡張メソッド．
/// </summary>
public static class TransformExtensions {

	/// <summary>
	/// Unity re-derives Euler angles from the rotation, so the X and Z read back may differ from
	/// those last set.
	/// </summary>
	public static void SetEulerAnglesY(this Transform transform, float y) {
		Vector3 angles = transform.eulerAngles;
		transform.eulerAngles = new Vector3(angles.x, y, angles.z);
	}

	public static void SetLocalEulerAnglesX(this Transform transform, float x) {
		Vector3 angles = transform.localEulerAngles;
		transform.localEulerAngles = new Vector3(x, angles.y, angles.z);
	}

	public static void SetLocalEulerAngles(this Transform transform, float x, float y, float z) {
		transform.localEulerAngles = new Vector3(x, y, z);
	}

	public static void SetLocalPosition(this Transform transform, float x, float y, float z) {
		transform.localPosition = new Vector3(x, y, z);
	}

	public static void SetLocalPositionY(this Transform transform, float y) {
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(pos.x, y, pos.z);
	}
}
