// Stand-in for PigeonCoopToolkit trails (PigeonCoopToolkit.Effects.Trails.Trail): no trail is drawn; Emit is kept.
using UnityEngine;

namespace PigeonCoopToolkit.Effects.Trails
{
	public class Trail : MonoBehaviour
	{
		public bool Emit = true;
	}
}
