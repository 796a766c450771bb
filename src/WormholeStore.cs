/*
 * Looks up store products from per-category providers and runs purchases, which are either charged
 * at once through PlayerDiamondInfo or granted after a rewarded video ad. One scene instance is
 * exposed through Instance. For ad purchases, the product and a purchased flag are kept in fields
 * across the ad callbacks. The close callback then reports through onPurchaseNewItem every time
 * and through onPurchaseItemSuccess only when the ad rewarded, and resets that state.
 */
using UnityEngine;

public class WormholeStore : MonoBehaviour
{
    public StoreProductProvider[] productProviders;

    private StoreProduct purchasingProduct;
    private bool purchased = false;

    public delegate void OnPurchaseItemSuccess(WormholeStore store, StoreProduct product);
    public event OnPurchaseItemSuccess onPurchaseItemSuccess;

    public delegate void OnPurchaseNewItem(WormholeStore store, StoreProduct product, bool suc);
    public event OnPurchaseNewItem onPurchaseNewItem;

    public static WormholeStore Instance { get; private set; }

    /// <summary>
    /// Keeps the first instance; any later copy destroys its whole GameObject before it can replace
    /// Instance.
    /// </summary>
    private void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    /// <summary>
    /// Clearing only when this is the registered instance stops a destroyed duplicate from wiping
    /// the live one.
    /// </summary>
    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Returns the first non-empty match among providers of the given category, in array order, or
    /// StoreProduct.Empty when none match.
    /// </summary>
    public StoreProduct GetProduct(StoreProduct.Category category, string modelId)
    {
        foreach (StoreProductProvider productProvider in productProviders)
        {
            if (productProvider.category != category)
            {
                continue;
            }

            StoreProduct search = productProvider.searchProductBy(modelId);
            if (search.IsEmptyProduct)
            {
                continue;
            }
            return search;
        }
        return StoreProduct.Empty;
    }

    public void PurchaseItem(StoreProduct product)
    {
        purchasingProduct = product;
        purchased = false;
        // Money purchases finish here and reset state before returning, while VideoRewardAD
        // returns with no result yet, since the result comes later from the ad-closed handler;
        // other price types do nothing.
        switch (product.priceType)
        {
            case StoreProduct.PriceType.Money:
                purchased = PlayerDiamondInfo.BuyProduct(product);
                if (onPurchaseNewItem != null)
                {
                    onPurchaseNewItem(this, purchasingProduct, purchased);
                }
                if (purchased && onPurchaseItemSuccess != null)
                {
                    onPurchaseItemSuccess(this, purchasingProduct);
                }
                purchased = false;
                purchasingProduct = StoreProduct.Empty;
                break;
            case StoreProduct.PriceType.VideoRewardAD:
                PlayReward();
                break;
        }
    }

    private void PlayReward()
    {
        InsertTypeAdHub insertTypeAdHub = AdManager.Instance.GetInsertTypeAdHub();
        // Handlers are attached only after playback starts; if no video is loaded or playing
        // fails, no event fires for this purchase and purchasingProduct stays set.
        if (insertTypeAdHub.IsVideoLoaded && insertTypeAdHub.PlayRewardAdVideo())
        {
            insertTypeAdHub.onVideoAdClosed += InsertTypeAdHub_OnVideoAdClosed;
            insertTypeAdHub.onVideoAdRewarded += InsertTypeAdHub_onVideoAdRewarded;
        }
    }

    private void InsertTypeAdHub_onVideoAdRewarded(InsertTypeAdHub sender, object adSender)
    {
        // Only the flag is set here; reporting waits for the close callback, so a reward arriving
        // after close is not counted.
        purchased = true;
    }

    private void InsertTypeAdHub_OnVideoAdClosed(InsertTypeAdHub sender, object adSender)
    {
        InsertTypeAdHub insertTypeAdHub = AdManager.Instance.GetInsertTypeAdHub();
        if (insertTypeAdHub != null)
        {
            // Unsubscribing keeps this purchase's handlers from running again on a later ad.
            insertTypeAdHub.onVideoAdClosed -= InsertTypeAdHub_OnVideoAdClosed;
            insertTypeAdHub.onVideoAdRewarded -= InsertTypeAdHub_onVideoAdRewarded;
        }
        if (onPurchaseNewItem != null)
        {
            onPurchaseNewItem(this, purchasingProduct, purchased);
        }
        if (purchased && onPurchaseItemSuccess != null)
        {
            onPurchaseItemSuccess(this, purchasingProduct);
        }
        purchasingProduct = StoreProduct.Empty;
        purchased = false;
    }
}
