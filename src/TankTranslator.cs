/*
 * Shifts the object sideways by TranslateDistance when A or D goes down and, if enabled, moves
 * every child trail by the same vector.
 */
using UnityEngine;

using PigeonCoopToolkit.Effects.Trails;

public class TankTranslator : MonoBehaviour {
	public float TranslateDistance;
	public bool TrailTranslationEnabled;

	private void Update() {
		Vector3 translateDirection = Vector3.zero;

		// A wins when both keys go down in one frame, and a zero vector means nothing moves.
		if (Input.GetKeyDown(KeyCode.A)) {
			translateDirection = transform.right * TranslateDistance;
		}
		else if (Input.GetKeyDown(KeyCode.D)) {
			translateDirection = (-transform.right) * TranslateDistance;
		}

		if (translateDirection != Vector3.zero) {
			transform.Translate(translateDirection);

			if (TrailTranslationEnabled) {
				foreach (TrailRenderer_Base subTrail in GetComponentsInChildren<TrailRenderer_Base>()) {
					subTrail.Translate(translateDirection);
				}
			}
		}
	}
}
