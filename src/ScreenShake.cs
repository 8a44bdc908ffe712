using UnityEngine;

public class ScreenShake : MonoBehaviour {

	public static ScreenShake instance = null;

	void Awake()
	{
		instance = this;
	}

	private Vector3 startPosition;
	private static float alphaIntensity;

	private bool reset;

	private float force = 0.6f;
	private float period = 10f;


	void Start () {

		startPosition = transform.localPosition;
		alphaIntensity = 0f;
	}

	public void Shake(float intensity){
		alphaIntensity += intensity;
	}
	
	void LateUpdate () {

		// Shakes stack, but the total is capped at 2, so several hits in a row never push the
		// offset past twice the single-shake range.
		alphaIntensity = Mathf.Clamp (alphaIntensity, 0, 2);

		if (alphaIntensity > 0) {

			float perlinX = (Mathf.PerlinNoise (Time.time * period, 0) - 0.5f) * force;
			float perlinY = (Mathf.PerlinNoise (0, Time.time * period * 1.5f) - 0.5f) * force;

			transform.localPosition = startPosition + (transform.right * perlinX + transform.up * perlinY) * alphaIntensity;
			// Lerp toward zero each frame, so the shake fades out smoothly instead of stopping at
			// once.
			alphaIntensity = Mathf.Lerp (alphaIntensity, 0, Time.deltaTime * 2);

			// Snap to zero so the shake ends instead of decaying forever.
			if (alphaIntensity < 0.01f) {
				alphaIntensity = 0;
			}

			// Remember that the camera is displaced, so it goes back to its start position exactly
			// once.
			reset = true;
		} else if (reset)
        {
			transform.localPosition = startPosition;
			reset = false;
		}
    }
}
