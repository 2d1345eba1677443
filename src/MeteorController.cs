/*
 * While its object is active, spawns the first projectile every 0.3 to 0.5 s at a random x within
 * 40 of this transform, aims it at a random point, pushes it with a force of 500 to 2000 and
 * detaches it.
 */
using UnityEngine;
using System.Collections;

public class MeteorController : MonoBehaviour {

	public GameObject[] projectiles;

	public Transform spawnPosition;

	void OnEnable () {
		StartCoroutine(FallMeteor());
	}

	private IEnumerator FallMeteor() {
		while(gameObject.activeSelf) {
			Vector3 hit = new Vector3(Random.Range(-30f, 30f), -10f, Random.Range(80f, 100f));
			GameObject projectile = Instantiate(projectiles[0], Vector3.zero, Quaternion.identity);
			projectile.transform.parent = transform;
			projectile.transform.localPosition = new Vector3(Random.Range(-40f, 40f), 0f, 0f);
			projectile.transform.LookAt(hit);
			projectile.GetComponent<Rigidbody>().AddForce(projectile.transform.forward * Random.Range(500f, 2000f));
			projectile.transform.parent = null;
			yield return new WaitForSeconds(Random.Range(0.3f, 0.5f));
		}
	}
}
