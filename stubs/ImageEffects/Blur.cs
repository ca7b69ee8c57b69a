// Stand-in for Unity Standard Assets image effects (UnityStandardAssets.ImageEffects.Blur): nothing is blurred.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Blur : MonoBehaviour
	{
	}
}
