/*
 * Spawns planets at this object's position at a fixed interval while the game is in the Gaming
 * state, reusing pooled instances where it can. A pooled planet counts as free when it is
 * inactive, so new planets are deactivated before they enter the pool and are switched on only
 * after setup. Each spawn assigns the entry provider before broadcasting Reset, which lets
 * SinglePlanet draw its material, health and reward from that provider.
 */
using System;
using UnityEngine;

public class PlanetGenerator : MonoBehaviour, ItemPool<GameObject>.IsItemAvailable
{
	public PlanetEntryProvider planetProvider;

	public GameObject[] planetPrefabs; 

	/// <summary>
	/// time that next planet create.
	/// </summary>
	public float createPlanetInterval = 1.5f;
	
	private ItemPool<GameObject> items;
	private float createPlanetTimer;
	
	void Start ()
	{
		this.enabled = false;
		GameController.Instance.onGameStateChanged += GameController_Instance_onGameStateChanged;

		// One pool slot per prefab index, matching the indices picked in TryCreatePlanet.
		items = new ItemPool<GameObject>(planetPrefabs.Length, 10, this);
	}
	
	void GameController_Instance_onGameStateChanged (GameController sender, GameController.GameState oldState, GameController.GameState currentState)
	{
		bool running = currentState == GameController.GameState.Gaming;
		this.enabled = running;
	}
	
	private void OnDestroy()
	{
		if (GameController.Instance != null)
		{
			GameController.Instance.onGameStateChanged -= GameController_Instance_onGameStateChanged;
		}
	}
	
	bool ItemPool<GameObject>.IsItemAvailable.IsItemAvailable (GameObject item)
	{
		return !item.activeSelf;
	}
	
	// Update is called once per frame
	void Update ()
	{
		TryCreatePlanet();
	}
	
	private void TryCreatePlanet()
	{
		createPlanetTimer += Time.deltaTime;
		if (createPlanetTimer >= createPlanetInterval)
		{
			createPlanetTimer = 0;
			int prefab = UnityEngine.Random.Range(0, planetPrefabs.Length);
			GameObject newObj = items.GetAvailableItem(prefab);
			if (newObj == null)
			{
				newObj = CreatePlanet(prefab);
			}
			foreach (var planet in newObj.GetComponentsInChildren<SinglePlanet>(true))
			{
				planet.entryProvider = planetProvider;
			}
			var revo = newObj.GetComponent<Revolution>();
			// Range(0, 100) < 40 gives roughly a 40 percent chance of an auto-disable time between
			// 0.1 and 2 seconds; otherwise -1 is stored.
			if (UnityEngine.Random.Range(0, 100) < 40)
			    revo.autoDisableAfterTime = UnityEngine.Random.Range(0.1f, 2f);
			else
                 revo.autoDisableAfterTime = -1;
			revo.MoveAngle(UnityEngine.Random.Range(10f, 370f));
			revo.enabled = true;
			newObj.SetActive(true);
			// Reset is broadcast only after activation, since BroadcastMessage skips inactive
			// objects.
			newObj.BroadcastMessage("Reset");
			newObj.transform.position = this.transform.position;
			GameController.Instance.GetComponent<MainGameController>().PushCheckPoint(this.transform.position.z);
		}
	}
	
	private GameObject CreatePlanet(int prefab)
	{
		var planet = GameObject.Instantiate(planetPrefabs[prefab]);
		AutoRecycleBehindGameObject recycler = planet.AddComponent<AutoRecycleBehindGameObject>();
		recycler.theObject = GameController.Instance.player.transform;
		recycler.behindDistance = Vector3.forward * 100;
		recycler.z = true;
		planet.SetActive(false);
		items.PushNewItemInstance(prefab, planet);
		return planet;
	}
}
