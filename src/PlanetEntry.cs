/*
 * Serializable planet settings; Max adds one so an exclusive integer Random.Range can still return
 * end.
 */
using UnityEngine;

[System.Serializable]
public class RangeInteger
{
	public int start, end;
	
	public int Min
	{
		get { return start; }
	}
	
	public int Max
	{
		get { return end + 1; }
	}
}

[System.Serializable]
public class PlanetEntry
{
	public Material planetMaterial;
	public RangeInteger reward;
	public RangeInteger health;
	public int priority;
}
