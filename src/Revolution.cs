using UnityEngine;

/// <summary>
/// Turns the object round its center about the forward axis.
/// </summary>
public class Revolution : MonoBehaviour {

	public Transform center;

	/// <summary>
	/// Degrees per second while enabled.
	/// </summary>
	public float angleSpeed;

	/// <summary>
	/// Seconds after which it disables itself; a negative value keeps it on.
	/// </summary>
	public float autoDisableAfterTime = -1;

	private float timer;

	void OnEnable()
	{
		timer = 0;
	}

	void Update()
	{
		MoveAngle(angleSpeed * Time.deltaTime);
		timer += Time.deltaTime;
		if (autoDisableAfterTime >= 0 && timer >= autoDisableAfterTime)
			enabled = false;
	}

	public void MoveAngle(float degrees)
	{
		transform.RotateAround(center.position, Vector3.forward, degrees);
	}
}
