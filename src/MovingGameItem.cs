using UnityEngine;

/// <summary>
/// Moves by speed every second while enabled.
/// </summary>
public class MovingGameItem : MonoBehaviour {

	public Vector3 speed;

	void Update()
	{
		transform.position += speed * Time.deltaTime;
	}
}
