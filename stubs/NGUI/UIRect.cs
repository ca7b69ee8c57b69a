// Stand-in for NGUI (UIRect): base of widgets and panels, with its anchor points; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	[System.Serializable]
	public class AnchorPoint
	{
		public int absolute = 0;
	}

	public AnchorPoint rightAnchor = new AnchorPoint();

	public abstract float alpha { get; set; }
}
