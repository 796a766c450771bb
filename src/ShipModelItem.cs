/*
 * One airship entry in the store list. Based on ownership and the store's product data, it shows a
 * price, a video-ad label or nothing. Selection state is simply whether the border is active. The
 * entry refreshes when a purchase of its airship succeeds, and clicks are forwarded to listeners
 * through onItemClicked.
 */
using UnityEngine;
using UnityEngine.UI;

// 商店界面里显示的一种飞船。
public class ShipModelItem : MonoBehaviour
{
	/// <summary>
	/// A model id equal to this placeholder is treated like an owned one and shows no price.
	/// </summary>
	public const string unlockLaterModelId = "? ? ? ? ? ?";

	public Image modelImage;
	public Text modelIdText;
	public Text speedText;
	public Text fireText;
	public Image seletedBorder;
	public Image adLabel;
	public Text priceView;

	public string modelId;

	/// <summary>
	/// 这款飞船相关的产品信息。
	/// </summary>
	public StoreProduct ProductInfo { get; private set; }

	/// <summary>
	/// 是不是已经被选中（需要更新UI）：即当前用户希望使用这款飞船。
	/// </summary>
	public bool Selected {
		get { return seletedBorder.gameObject.activeSelf; }
		set { seletedBorder.gameObject.SetActive(value); }
	}

	public delegate void OnItemClicked(ShipModelItem sender);
	public event OnItemClicked onItemClicked;

	private void Start()
	{
		ProductInfo = StoreProduct.Empty;
		Selected = false;
		RefreshItemProperties();

		WormholeStore.Instance.onPurchaseItemSuccess += WormholeStore_Instance_onPurchaseItemSuccess;
	}
	private void OnDestroy()
	{
		if (WormholeStore.Instance != null)
			WormholeStore.Instance.onPurchaseItemSuccess -= WormholeStore_Instance_onPurchaseItemSuccess;
	}
	// 如果当前的购买动作是购买这艘飞船，那么就刷新UI
	private void WormholeStore_Instance_onPurchaseItemSuccess(WormholeStore store, StoreProduct product)
	{
		// The match uses ProductInfo's modelId, which is filled only for items that looked unowned
		// at the last refresh; otherwise it stays the empty product set in Start.
		if (product.type == StoreProduct.Category.Airship)
			if (product.modelId == ProductInfo.modelId)
				RefreshItemProperties();
	}

    /// <summary>
    /// 刷新这个飞船项目的显示信息（图像、名称、参数）
    /// </summary>
	private void RefreshItemProperties()
	{
		// 如果用户已经拥有这艘飞船，那么隐藏所有的价格标签即可。
		if (PlayerOwnThisModel(modelId) || modelId == unlockLaterModelId)
		{
			adLabel.gameObject.SetActive(false);
			priceView.gameObject.SetActive(false);
			return;
		}

		var productInfo = WormholeStore.Instance.GetProduct(StoreProduct.Category.Airship, modelId);
		this.ProductInfo = productInfo;

		// An empty product means the store has none for this model, which is shown as Sold Out.
		if (productInfo.IsEmptyProduct)
		{
			adLabel.gameObject.SetActive(false);
			priceView.gameObject.SetActive(true);
			priceView.GetComponent<Text>().text = "Sold Out";
		}
		else if (productInfo.priceType == StoreProduct.PriceType.Money)
		{
			adLabel.gameObject.SetActive(false);
			priceView.gameObject.SetActive(true);
			priceView.GetComponentInChildren<Text>().text = productInfo.price.ToString();
		}
		else if (productInfo.priceType == StoreProduct.PriceType.VideoRewardAD)
		{
			adLabel.gameObject.SetActive(true);
			priceView.gameObject.SetActive(false);
		}
    }

	public void OnClicked()
	{
		if (onItemClicked != null)
			onItemClicked.Invoke(this);
	}

	public static bool PlayerOwnThisModel(string modelId)
	{
        // The factory's default model counts as owned even without a warehouse record.
        return AirshipWarehouse.Instance.getPlayerShip(modelId) != null || modelId == AirshipFactory.Instance.defaultModelId;
	}
}
