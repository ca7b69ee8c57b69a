// Stand-in for NGUI (UICenterOnChild): the callback run when a scroll view stops on a child (the host calls it).
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public OnCenterCallback onCenter;
}
