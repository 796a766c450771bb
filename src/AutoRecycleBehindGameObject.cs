using UnityEngine;

/// <summary>
/// Turns its object off once it is behindDistance behind theObject.
/// </summary>
public class AutoRecycleBehindGameObject : MonoBehaviour {

	public Transform theObject;
	public Vector3 behindDistance;

	/// <summary>
	/// Measure along z.
	/// </summary>
	public bool z;

	void Update()
	{
		if (z && theObject.position.z - transform.position.z >= behindDistance.z)
			gameObject.SetActive(false);
	}
}
