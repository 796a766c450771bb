using UnityEngine;

public static class GameInfo {

	/// <summary>
	/// How many times the game has launched, kept in PlayerPrefs.
	/// </summary>
	public static int LaunchTimes
	{
		get { return PlayerPrefs.GetInt("LaunchTimes", 0); }
		set { PlayerPrefs.SetInt("LaunchTimes", value); }
	}
}
