using UnityEngine;

/// <summary>
/// Pauses and resumes the game's time, and tells when the app goes to the background.
/// </summary>
public class Game : MonoBehaviour {

	public delegate void OnPaused();
	public event OnPaused onPaused;

	public static Game Instance { get; private set; }

	void Awake()
	{
		if (Instance == null)
			Instance = this;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}

	public void PauseGame()
	{
		Time.timeScale = 0;
	}

	public void ResumeGame()
	{
		Time.timeScale = 1;
	}

	void OnApplicationPause(bool paused)
	{
		if (paused && onPaused != null)
			onPaused();
	}
}
