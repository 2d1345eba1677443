using UnityEngine;

/// <summary>
/// Shakes the camera around where it stood when enabled, while shake is above zero.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public Transform camTransform;
    // How long the object should shake for.
    public float shake;

    // Amplitude of the shake. A larger value shakes the camera harder.
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        // The rest position is captured on every enable, so any offset the object has at that
        // moment becomes the new centre.
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shake > 0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            // shake counts down in seconds scaled by decreaseFactor; a value of 1 with factor 1
            // shakes for about one second.
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {

            shake = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
