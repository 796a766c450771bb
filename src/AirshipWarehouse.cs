using System;
using UnityEngine;

/// <summary>
/// The airships the player owns, kept in PlayerPrefs, and the one chosen to fly. A ship is added
/// when its purchase from the WormholeStore succeeds.
/// </summary>
public class AirshipWarehouse : MonoBehaviour {

	public static AirshipWarehouse Instance { get; private set; }

	public string selectedAirshipId;

	void Awake()
	{
		if (Instance == null)
			Instance = this;
	}

	void Start()
	{
		WormholeStore.Instance.onPurchaseNewItem += WormholeStore_Instance_onPurchaseNewItem;
	}

	void OnDestroy()
	{
		if (Instance == this)
			Instance = null;
		if (WormholeStore.Instance != null)
			WormholeStore.Instance.onPurchaseNewItem -= WormholeStore_Instance_onPurchaseNewItem;
	}

	void WormholeStore_Instance_onPurchaseNewItem(WormholeStore store, StoreProduct product, bool suc)
	{
		if (suc && product.type == StoreProduct.Category.Airship && getPlayerShip(product.modelId) == null)
			PlayerPrefs.SetString("PlayerAirships", PlayerPrefs.GetString("PlayerAirships") + product.modelId + ",");
	}

	/// <summary>
	/// The owned ship of that model, or null.
	/// </summary>
	public PlayerAirship getPlayerShip(string modelId)
	{
		if (Array.IndexOf(PlayerPrefs.GetString("PlayerAirships").Split(',', StringSplitOptions.RemoveEmptyEntries), modelId) < 0)
			return null;
		return new PlayerAirship { id = modelId, model = AirshipFactory.getAirshipEntry(modelId) };
	}

	/// <summary>
	/// The selected ship when the player owns it, else null.
	/// </summary>
	public PlayerAirship getSelectedAirship()
	{
		return getPlayerShip(selectedAirshipId);
	}
}
