/*
 * Flies forward at Speed units per second and destroys its own GameObject Lifetime seconds after
 * Start.
 */
using UnityEngine;

public class TankProjectile : MonoBehaviour {
	public float Speed;
	public float Lifetime;

	private void Start() {
		Invoke("DestroySelf", Lifetime);
	}

	private void DestroySelf() {
		Destroy(gameObject);
	}

	private void Update() {
		transform.position = transform.position + transform.forward * Speed * Time.deltaTime;
	}
}
