/*
 * Pairs a galaxy's name with the prefab object built for it.
 */
using UnityEngine;

[System.Serializable]
public class GalaxyEntry
{
	public string name;
	public GameObject prefab;
}
