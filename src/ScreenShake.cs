/*
 * Moves this object by Perlin noise scaled by a shared intensity. Shake adds to the intensity, and
 * LateUpdate clamps it to 0–2 and decays it toward zero. At zero, LateUpdate restores the starting
 * local position.
 */
using UnityEngine;

public class ScreenShake : MonoBehaviour {

	public static ScreenShake instance = null;

	void Awake()
	{
		instance = this;
	}

	private Vector3 startPosition;
	/// <summary>
	/// Static, so every ScreenShake instance shares one intensity and Shake calls add up.
	/// </summary>
	private static float shakeIntensity;

	private bool reset;

	private float force = 0.6f;
	private float period = 10f;


	void Start () {

		startPosition = transform.localPosition;
		shakeIntensity = 0f;
	}

	public void Shake(float intensity){
		shakeIntensity += intensity;
	}
	
	void LateUpdate () {

		shakeIntensity = Mathf.Clamp (shakeIntensity, 0, 2);

		if (shakeIntensity > 0) {

			float perlinX = (Mathf.PerlinNoise (Time.time * period, 0) - 0.5f) * force;
			float perlinY = (Mathf.PerlinNoise (0, Time.time * period * 1.5f) - 0.5f) * force;

			transform.localPosition = startPosition + (transform.right * perlinX + transform.up * perlinY) * shakeIntensity;
			// Lerp with t = deltaTime * 2 removes that fraction each frame: at 60 fps, intensity 1
			// drops to about 0.967.
			shakeIntensity = Mathf.Lerp (shakeIntensity, 0, Time.deltaTime * 2);

			if (shakeIntensity < 0.01f) {
				shakeIntensity = 0;
			}

			// Records that the position was moved, so the else branch restores it once.
			reset = true;
		} else if (reset)
        {
			transform.localPosition = startPosition;
			reset = false;
		}
    }
}
