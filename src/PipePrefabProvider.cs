using UnityEngine;

/// <summary>
/// Supplies the pipe prefab for each new road segment.
/// </summary>
public abstract class PipePrefabProvider : MonoBehaviour
{
	/// <summary>
	/// Gets the pipe prefab.
	/// </summary>
	/// <returns>The pipe prefab.</returns>
	public abstract GameObject GetPipePrefab();
}
