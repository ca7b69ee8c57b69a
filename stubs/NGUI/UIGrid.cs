// Stand-in for NGUI (UIGrid): lays its active children out in one row, cellWidth apart.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;

	public void Reposition()
	{
		int x = 0;
		foreach (Transform child in transform) {
			if (!child.gameObject.activeSelf) continue;
			child.localPosition = new Vector3(cellWidth * x, 0f, child.localPosition.z);
			x++;
		}
	}
}
