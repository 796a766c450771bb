using UnityEngine;

/// <summary>
/// Runs the launch steps once per app run: it sits on the SingletonHub, which lives through scene
/// reloads, and a later copy of the hub is gone before it starts.
/// </summary>
public class BTGameDelegate : MonoBehaviour {

	void Start()
	{
		OnGameWillLaunch();
		if (GameInfo.LaunchTimes == 0)
			OnFirstLaunch();
		GameInfo.LaunchTimes++;
		OnGameDidLaunched();
	}

	protected virtual void OnGameWillLaunch()
	{
	}

	protected virtual void OnFirstLaunch()
	{
	}

	protected virtual void OnGameDidLaunched()
	{
	}
}
