/*
 * Checks game rules on the fresh, seeded scene SceneTest builds for each test: a weighted planet
 * pick, levels from experience, a refused purchase and a failed reward video, planet reuse in
 * flight, and the ad shown after each of eleven game overs.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class RuleTests : SceneTest
{
	[Fact]
	public void WeightedPlanetPick_FollowsThePriorities_NeverDrawsPriorityZero()
	{
		var provider = GameObject.Find("MilkyWay(Clone)").GetComponent<PlanetEntryProvider>();
		// Of 2000 seeded draws, 1400 to 1600 must be Lava, which is about three quarters.
		var drawn = Enumerable.Range(0, 2000).Select(i => provider.GetEntry().planetMaterial.name).ToList();
		Assert.DoesNotContain("Gold", drawn);
		Assert.InRange(drawn.Count(name => name == "Lava"), 1400, 1600);
	}

	[Fact]
	public void Level_FromExp()
	{
		// Select runs lazily inside Assert.Equal, so each exp is set just before its level is
		// read. That leaves exp at 300, level 3, for the nextLevel check.
		var levels = new[] { 0, 99, 100, 299, 300 }.Select(exp =>
		{
			PlayerLevelInfo.PlayerExpPoints = exp;
			return PlayerLevelInfo.PlayerLevel;
		});
		Assert.Equal(new[] { 1, 1, 2, 2, 3 }, levels);
		Assert.Equal(4, PlayerLevelInfo.nextLevel);
		Assert.Equal(600, PlayerLevelInfo.GetLevelExp(4));
	}

	[Fact]
	public void Shop_RefusesShortPurchase_VideoClosedWithoutReward_AndShowsNoNetwork()
	{
		WormholeStore.Instance.PurchaseItem(WormholeStore.Instance.GetProduct(StoreProduct.Category.Airship, "Titan"));
		Assert.Null(AirshipWarehouse.Instance.getPlayerShip("Titan"));
		Assert.Equal(20, PlayerDiamondInfo.PlayerMoneyDiamonds);

		Click("Airship");
		Host.Run(1);
		Click("Phantom");
		AdManager.Instance.GetInsertTypeAdHub().LoadRewardVideo(false);
		Click("PlayAD");
		Host.Frame();
		Assert.Null(AirshipWarehouse.Instance.getPlayerShip("Phantom"));
		Assert.False(Shown("Fly"));

		// Without a network, reselecting Phantom through Falcon must leave PlayAD shown but
		// disabled, with the no-network text.
		Host.SetReachability(NetworkReachability.NotReachable);
		Click("Phantom");
		Click("Falcon");
		Click("Phantom");
		Assert.False(Shown("Fly"));
		Assert.True(Shown("PlayAD"));
		Assert.False(GameObject.Find("PlayAD").GetComponent<UnityEngine.UI.Button>().interactable);
		Assert.Equal("No network to load the video", TextOf("Text"));
	}

	[Fact]
	public void PlanetPool_ReusesPlanetsOnlyOnceRecycledBehindTheShip()
	{
		Play();
		var placed = new Dictionary<PlanetBlockBase, float>();
		int reused = 0;
		FlySafely(() =>
		{
			foreach (var block in Host.ActiveComponents<PlanetBlockBase>())
			{
				float z;
				// A changed z means the pool moved the block, so its old z must lie at least 100
				// behind the ship.
				if (placed.TryGetValue(block, out z) && z != block.transform.position.z)
				{
					reused++;
					Assert.True(Ship.position.z - z >= 100);
					Assert.All(block.GetComponentsInChildren<SinglePlanet>(), p => Assert.False(p.health.isDead));
				}
				placed[block] = block.transform.position.z;
			}
			return Time.time > 16;
		});
		Assert.True(reused > 0);
	}

	[Fact]
	public void GameOverAd_LocalAdOnTheFifthAndTenthTry_ElseInterstitial()
	{
		var ads = new List<string>();
		for (int run = 0; run <= 10; ++run)
		{
			// Output keeps growing across runs, so only text printed after this mark belongs to
			// the current run.
			int mark = Output.Length;
			Play();
			GameController.Instance.GameOver();
			Host.Frame();
			var shown = Output.Substring(mark);
			ads.Add(shown.Contains("[Ad] local ad shown") ? "local"
				: shown.Contains("[Ad] interstitial shown") && shown.Contains("[Ad] banner shown") ? "interstitial" : "none");
			Click("Home");
		}
		// Only runs 5 and 10 expect the local ad; every other run needs both the interstitial and
		// the banner.
		Assert.Equal(Enumerable.Range(0, 11).Select(i => i == 5 || i == 10 ? "local" : "interstitial"), ads);
	}
}
