/*
 * Randomizes one planet whenever it receives Reset. It draws an entry from the provider for
 * material, health and reward, then picks a random self-rotation. When PlanetHealth sends OnDead,
 * the hidden reward is shown.
 */
using UnityEngine;

public class SinglePlanet : MonoBehaviour
{
	/// <summary>
	/// The entry provider.
	/// 星球的“随机池”提供者
	/// </summary>
	public PlanetEntryProvider entryProvider;

	public PlanetHealth health;

	public PlanetReward reward;

	private PlanetEntry entry;
	
	void Awake()
	{
		health = GetComponent<PlanetHealth>();
		reward = GetComponentInChildren<PlanetReward>(true);
	}

	private void RandomPlanet()
	{
		entry = entryProvider.GetEntry();
		var render = transform.Find("Sphere").GetComponent<Renderer>();
		render.material = entry.planetMaterial;
		if (health != null)
		{
			// 血量
			health.ResetHealth(Random.Range(entry.health.Min, entry.health.Max));
		}
		if (reward != null)
		{
			reward.ResetReward(Random.Range(entry.reward.Min, entry.reward.Max));
		}
	}

	private void RandomSelfRotation()
	{
	    var sphere = transform.Find("Sphere");
		var rotator = sphere.GetComponent<Rotator>();
		if (rotator != null)
		{
			// Range(1, 10) yields 1 to 9, so values 4 to 9 enable rotation, six chances in nine.
			rotator.enabled = Random.Range(1, 10) > 3;
			if (rotator.enabled)
			{
				var t = Random.Range(3, 31);
				// t runs from 3 to 30 and picks the axis by t % 3; for example, t 7 gives the
				// right axis at speed about 2.33.
				var axis = t % 3 == 0 ? Vector3.forward : t % 3 == 1 ? Vector3.right : Vector3.up;
				axis *= Random.Range(0, 10) % 2 == 0 ? 10 : -10;
				rotator.rotation = axis;
				rotator.speed = t / 3.0f;
			}
		}
	}

	private void OnDead()
	{
		if (reward != null)
		{
			reward.ShowReward();
		}
	}

	public void Reset()
	{
		RandomPlanet();
		RandomSelfRotation();
	}
}
