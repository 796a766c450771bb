using UnityEngine;

/// <summary>
/// The player's diamonds, kept in PlayerPrefs.
/// </summary>
public static class PlayerDiamondInfo {

	public static int PlayerMoneyDiamonds
	{
		get { return PlayerPrefs.GetInt("PlayerMoneyDiamonds", 0); }
		private set { PlayerPrefs.SetInt("PlayerMoneyDiamonds", value); }
	}

	public static void AddMoney(int diamonds)
	{
		PlayerMoneyDiamonds += diamonds;
	}

	/// <summary>
	/// Pays the product's price; with too few diamonds nothing is paid and the answer is false.
	/// </summary>
	public static bool BuyProduct(StoreProduct product)
	{
		if (PlayerMoneyDiamonds < product.price)
			return false;
		PlayerMoneyDiamonds -= product.price;
		return true;
	}
}
