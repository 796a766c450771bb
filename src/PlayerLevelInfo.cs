using UnityEngine;

/// <summary>
/// The player's EXP, kept in PlayerPrefs, and the level it reaches.
/// </summary>
public static class PlayerLevelInfo {

	public static int PlayerExpPoints
	{
		get { return PlayerPrefs.GetInt("PlayerExpPoints", 0); }
		set { PlayerPrefs.SetInt("PlayerExpPoints", value); }
	}

	/// <summary>
	/// The highest level whose EXP the player has, from level 1.
	/// </summary>
	public static int PlayerLevel
	{
		get
		{
			int level = 1;
			while (PlayerExpPoints >= GetLevelExp(level + 1))
				level++;
			return level;
		}
	}

	public static int nextLevel
	{
		get { return PlayerLevel + 1; }
	}

	/// <summary>
	/// The EXP that a level needs: 0 for level 1, then 100, 300, 600, ... each step 100 more.
	/// </summary>
	public static int GetLevelExp(int level)
	{
		return 50 * level * (level - 1);
	}
}
