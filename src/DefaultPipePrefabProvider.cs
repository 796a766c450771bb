/*
 * Picks one pipe prefab uniformly at random from the inspector-assigned array.
 */
using UnityEngine;

public class DefaultPipePrefabProvider : PipePrefabProvider
{
	public GameObject[] prefabs;
	
	public override GameObject GetPipePrefab ()
	{
		return prefabs[UnityEngine.Random.Range(0, prefabs.Length)];
	}
}
