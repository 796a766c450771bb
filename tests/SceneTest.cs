using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test is a new app run on the example's main scene, with clean PlayerPrefs, played as a
/// player does: clicks, keys and frames. What the stand-ins print is kept in Output.
/// </summary>
public abstract class SceneTest
{
	readonly StringWriter output = new StringWriter();

	protected SceneTest()
	{
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(7);
		Launch();
	}

	protected string Output { get { return output.ToString(); } }

	protected static void Launch()
	{
		Host.Quit();
		Host.RegisterScene("Main", MainScene.Build);
		SceneManager.LoadScene("Main");
		Host.Run(0.04f);
	}

	protected static void Click(string name)
	{
		var button = GameObject.Find(name).GetComponent<Button>();
		Assert.True(button.interactable, name + " can't be clicked");
		button.onClick.Invoke();
		Host.Frame();
	}

	protected static void Key(KeyCode key, float seconds)
	{
		Host.Hold(key);
		Host.Run(seconds);
		Host.Release(key);
	}

	protected static bool Shown(string name) { return GameObject.Find(name) != null; }

	protected static bool Shown(string name, string child) { return GameObject.Find(name).transform.Find(child).gameObject.activeSelf; }

	protected static string TextOf(string name) { return GameObject.Find(name).GetComponent<Text>().text; }

	protected static void Play()
	{
		Click("Start");
		Host.Run(1);
		Key(KeyCode.Space, 0.04f);
	}

	protected static Transform Ship { get { return GameController.Instance.player.transform; } }

	protected static float ShipAngle { get { return MainScene.Angle(Ship.Find("Main").position); } }

	/// <summary>The nearest live planet ahead of the ship.</summary>
	protected static SinglePlanet NextPlanet()
	{
		return Host.ActiveComponents<SinglePlanet>().Where(p => !p.health.isDead && p.transform.position.z > Ship.position.z + 4)
			.OrderBy(p => p.transform.position.z).FirstOrDefault();
	}

	/// <summary>Steers the ship with A and D to the angle, frame by frame, until done or the time is up.</summary>
	protected static void Chase(Func<float> angle, bool fire, Func<bool> done, float seconds = 20)
	{
		for (float t = 0; t < seconds && !done(); t += Host.frameTime)
		{
			Host.Release(KeyCode.A);
			Host.Release(KeyCode.D);
			float delta = (angle() - ShipAngle + 540) % 360 - 180;
			if (Math.Abs(delta) > 2)
				Host.Hold(delta > 0 ? KeyCode.D : KeyCode.A);
			if (fire)
				Host.Hold(KeyCode.Space);
			Host.Frame();
		}
		Host.Release(KeyCode.A);
		Host.Release(KeyCode.D);
		Host.Release(KeyCode.Space);
	}

	protected static void Chase(Component target, bool fire, Func<bool> done)
	{
		Chase(() => MainScene.Angle(target.transform.position), fire, done);
	}

	/// <summary>Shoots down each planet on the way until done.</summary>
	protected static void FlySafely(Func<bool> done)
	{
		Chase(() =>
		{
			var planet = NextPlanet();
			return planet == null ? ShipAngle : MainScene.Angle(planet.transform.position);
		}, true, done);
	}

	protected static void Crash()
	{
		Host.Run(1.6f);
		Chase(NextPlanet(), false, () => Shown("GameOverPanel"));
		Host.Frame();
	}
}
