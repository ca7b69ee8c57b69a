// Stand-in for Exploder (Exploder.ExploderObject): no meshes are cut; Explode hides the active objects
// tagged "Exploder" within Radius and prints what it shattered.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Exploder
{
	public class ExploderObject : MonoBehaviour
	{
		public int TargetFragments = 30;
		public float Radius = 10f;

		void Awake()
		{
			Utils.ExploderSingleton.ExploderInstance = this;
		}

		public void Explode()
		{
			List<string> names = new List<string>();
			foreach (GameObject obj in Host.SceneObjects.ToList()) {
				if (obj.tag != "Exploder" || !obj.activeInHierarchy) continue;
				if (Vector3.Distance(obj.transform.position, transform.position) > Radius) continue;
				obj.SetActive(false);
				names.Add(obj.name);
			}
			Host.Out.WriteLine("[exploder] shattered " + (names.Count > 0 ? string.Join(", ", names) : "nothing") + " into " + TargetFragments + " fragments");
		}
	}
}
