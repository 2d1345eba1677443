/*
 * On Space, plays the animation and spawns a projectile at the nozzle, ignoring presses while the
 * animation is still playing.
 */
using UnityEngine;

using PigeonCoopToolkit.Effects.Trails;

public class TankWeaponController : MonoBehaviour {
	public TankProjectile ProjectilePrefab;
	public Transform Nozzle;
	private Animation _animation;

	private void Awake() {
		_animation = GetComponent<Animation>();
	}

	private void Update() {
		if (!_animation.isPlaying && Input.GetKeyDown(KeyCode.Space)) {
			_animation.Play();
			Instantiate(ProjectilePrefab, Nozzle.position, Nozzle.rotation);
		}
	}
}
