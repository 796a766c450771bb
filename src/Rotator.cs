using UnityEngine;

/// <summary>
/// Spins the object by rotation times speed, in degrees per second, while enabled.
/// </summary>
public class Rotator : MonoBehaviour {

	public Vector3 rotation;
	public float speed;

	void Update()
	{
		transform.Rotate(rotation * speed * Time.deltaTime);
	}
}
