using UnityEngine;

/// <summary>
/// The galaxies to fly in and the one selected.
/// </summary>
public class GalaxyHub : MonoBehaviour {

	public delegate void OnSelectedGalaxyChanged();
	public event OnSelectedGalaxyChanged onSelectedGalaxyChanged;

	public static GalaxyHub Instance { get; private set; }

	public GalaxyEntry[] galaxies;

	private string selectedGalaxyName;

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

	public string SelectedGalaxyName
	{
		get { return SelectedGalaxy.name; }
		set
		{
			selectedGalaxyName = value;
			if (onSelectedGalaxyChanged != null)
				onSelectedGalaxyChanged();
		}
	}

	/// <summary>
	/// The entry of the selected name, else the first.
	/// </summary>
	public GalaxyEntry SelectedGalaxy
	{
		get
		{
			foreach (var galaxy in galaxies)
				if (galaxy.name == selectedGalaxyName)
					return galaxy;
			return galaxies[0];
		}
	}
}
