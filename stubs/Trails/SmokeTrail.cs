// Stand-in for PigeonCoopToolkit trails (PigeonCoopToolkit.Effects.Trails.SmokeTrail): no smoke is drawn; Emit is kept.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public class SmokeTrail : MonoBehaviour
	{
		public bool Emit = true;
	}
}
