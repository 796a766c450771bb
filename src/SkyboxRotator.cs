using UnityEngine;

/// <summary>
/// Turns the skybox slowly while rotateEnabled is on.
/// </summary>
public class SkyboxRotator : MonoBehaviour {

	public bool rotateEnabled;

	/// <summary>
	/// Degrees per second.
	/// </summary>
	public float rotateSpeed = 1;

	private float angle;

	void Update()
	{
		if (rotateEnabled && RenderSettings.skybox != null)
		{
			angle = (angle + rotateSpeed * Time.deltaTime) % 360;
			RenderSettings.skybox.SetFloat("_Rotation", angle);
		}
	}
}
