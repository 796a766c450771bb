using UnityEngine;

/// <summary>
/// Home of the app-wide singletons; kept across scene loads, and a later copy destroys itself.
/// </summary>
public class SingletonHub : MonoBehaviour {

	public static SingletonHub Instance { get; private set; }

	void Awake()
	{
		if (Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
	}
}
