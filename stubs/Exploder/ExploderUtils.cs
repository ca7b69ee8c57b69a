// Stand-in for Exploder (Exploder.ExploderUtils): activation and centre of an object.
using UnityEngine;

namespace Exploder
{
	public static class ExploderUtils
	{
		public static void SetActive(GameObject obj, bool status)
		{
			obj.SetActive(status);
		}

		// Exploder takes the centre of the meshes; without meshes it is the object's position.
		public static Vector3 GetCentroid(GameObject obj)
		{
			return obj.transform.position;
		}
	}
}
