using System;
using UnityEngine;

public class DefaultPlanetEntryProvider : PlanetEntryProvider
{
	private PlanetEntries entries;

	private int seed;

	/// <summary>
	/// The seed is the total of all priorities; a zero total makes Random.Range always return 0.
	/// </summary>
	void Awake()
	{
		seed = 0;
		entries = GetComponent<PlanetEntries>();
		foreach (var e in entries.entries)
			seed += e.priority;
	}
    
	public override PlanetEntry GetEntry()
	{
		// Only a total of 0 leaves no weights to go by and falls through to the uniform pick below.
		int p = UnityEngine.Random.Range(0, seed);
		if (seed > 0)
		{
			for (var i = 0; i < entries.entries.Length; ++i)
			{
				// Weighted pick: with priorities 3 and 1 and p=2, entry 0 is chosen; with p=3,
				// entry 1 is.
				if (p < entries.entries[i].priority)
					return entries.entries[i];
				p -= entries.entries[i].priority;
			}
		}
		return entries.entries[UnityEngine.Random.Range(0, entries.entries.Length)];
	}
}
