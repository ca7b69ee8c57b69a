/*
 * Keeps launching meteors while its GameObject is active: OnEnable starts FallMeteor, which every
 * 0.3 to 0.5 seconds spawns projectiles[0] at a random local x within ±40, aims it at a random
 * point ahead, pushes it with a random force and lets it go.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// エピックミーティアのコントローラー．
/// </summary>
public class MeteorController : MonoBehaviour {
	public GameObject[] projectiles;
	public Transform spawnPosition;

	private void OnEnable(){
		StartCoroutine(FallMeteor());
	}

	/// <summary>
	/// 隕石
	/// </summary>
	private IEnumerator FallMeteor(){
		while(this.gameObject.activeSelf){
			Vector3 hit = new Vector3(Random.Range(-30f, 30f), -10f, Random.Range(80f, 100f));
			GameObject projectile = Instantiate(projectiles[0], Vector3.zero, Quaternion.identity);
			projectile.transform.parent = this.transform;
			projectile.transform.localPosition = new Vector3(Random.Range(-40f, 40f), 0f, 0f);
			projectile.transform.LookAt(hit);
			projectile.GetComponent<Rigidbody>().AddForce(projectile.transform.forward * Random.Range(500f, 2000f));
			// Detached so the meteor keeps flying after this object is deactivated.
			projectile.transform.parent = null;
			yield return new WaitForSeconds(Random.Range(0.3f, 0.5f));
		}
		yield break;
	}
}
