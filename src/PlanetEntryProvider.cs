/*
 * Base component that hands out a planet entry on each request.
 */
using UnityEngine;

public abstract class PlanetEntryProvider : MonoBehaviour
{
	public abstract PlanetEntry GetEntry();
}
