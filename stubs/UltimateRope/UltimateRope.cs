// Stand-in for Ultimate Rope Editor (UltimateRope): no rope physics; deleting the rope hides its object.
using UnityEngine;

public class UltimateRope : MonoBehaviour
{
	public void DeleteRope(bool bResetNodePositions)
	{
		gameObject.SetActive(false);
	}
}
