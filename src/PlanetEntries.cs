/*
 * Holds the inspector-set list of planet entries that providers draw from.
 */
using UnityEngine;

public class PlanetEntries : MonoBehaviour {
	
	public PlanetEntry[] entries;

}
