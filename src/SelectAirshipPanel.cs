/*
 * Airship selection screen. Clicks on child ShipModelItems select, switch or clear one selected
 * item, and after each change RefreshButtons decides which single bottom control is visible: the
 * fly button, the purchase button, the video-ad button or a tips text. Store purchase successes
 * and video-ad-loaded events trigger the same refresh, so the controls follow changes made
 * elsewhere. Fly stores the choice in AirshipWarehouse, respawns the airship through
 * MainGameController and returns to the start panel; purchase and play-ad both hand the selected
 * product to WormholeStore.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class SelectAirshipPanel : MonoBehaviour {
    public Button flyButton;
    /// <summary>
    /// Purchase button. Maybe show coin number
    /// </summary>
    public Button purchaseButton;
    /// <summary>
    /// For unlock video ad
    /// </summary>
    public Button playVideoAdButton;
    /// <summary>
    /// Just show error information
    /// </summary>
    public Text tipsText;

    private ShipModelItem selectedItem;
    /// <summary>
    /// Captured once in Start and used only for the level-requirement text; the level check itself
    /// reads PlayerLevelInfo directly.
    /// </summary>
    private int playerLevel;

    void Awake(){
        // Passing true includes inactive items, so hidden items are wired too; OnDestroy repeats
        // the same lookup to unsubscribe.
        var items = GetComponentsInChildren<ShipModelItem>(true);
        foreach (var item in items) {
            item.onItemClicked += Item_onItemClicked;
        }
    }

    void Start() {
        selectedItem = null;
        playerLevel = PlayerLevelInfo.PlayerLevel;
        RefreshButtons();
        AdManagerExtensionInsertTypeAdHub.GetInsertTypeAdHub(AdManager.Instance).onVideoAdReadyToPlay += OnVideoAdLoaded;
        WormholeStore.Instance.onPurchaseItemSuccess += WormholeStore_Instance_onPurchaseItemSuccess;
        AdManagerExtensionAdMob.CloseAdmobBanner(AdManager.Instance);
    }

    void OnDestroy(){
        var items = GetComponentsInChildren<ShipModelItem>(true);
        foreach (var item in items) {
            item.onItemClicked -= Item_onItemClicked;
        }
        if (WormholeStore.Instance != null) {
            WormholeStore.Instance.onPurchaseItemSuccess -= WormholeStore_Instance_onPurchaseItemSuccess;
        }
        var insertTypeAd = AdManagerExtensionInsertTypeAdHub.GetInsertTypeAdHub(AdManager.Instance);
        if (insertTypeAd != null) {
            insertTypeAd.onVideoAdReadyToPlay -= OnVideoAdLoaded;
        }
    }

    void WormholeStore_Instance_onPurchaseItemSuccess(WormholeStore store, StoreProduct product){
        // Purchases of other models are ignored; only a product matching the selected item
        // refreshes the controls and plays the purchase sound.
        if (selectedItem != null && product.modelId == selectedItem.modelId) {
            RefreshButtons();
            AudioManager.PlayEffect(purchaseButton.GetComponent<ButtonClickEffect>().effectClip, 1f);
        }
    }

    void OnVideoAdLoaded(InsertTypeAdHub sender, object adSender){
        if (selectedItem != null) {
            if (!selectedItem.ProductInfo.IsEmptyProduct) {
                // Only a selected video-priced product depends on the ad loading, because loading
                // is what turns the video button from the loading text to playable.
                if (selectedItem.ProductInfo.priceType == StoreProduct.PriceType.VideoRewardAD) {
                    RefreshButtons();
                }
            }
        }
    }

    void Item_onItemClicked(ShipModelItem sender)
    {
        if (selectedItem == null) { // First time click on the item, just select it
            selectedItem = sender;
            sender.Selected = true;
        } else if(selectedItem == sender){  // Click the same item, cancel selection
            selectedItem = null;
            sender.Selected = false;
        } else {    // Select other item, switch
            // The old item is deselected before the new one is selected, so at most one item shows
            // as selected.
            selectedItem.Selected = false;
            sender.Selected = true;
            selectedItem = sender;
        }
        RefreshButtons();
    }

    /// <summary>
    /// Checks run in priority order and the first match wins: nothing selected, the unlock-later
    /// placeholder, already owned, then for unowned models sold out, level too low, sale date not
    /// reached, and finally the price type.
    /// </summary>
    private void RefreshButtons(){
        if (selectedItem == null) { // no item selected
            tipsText.SetLocalizedTerm("SelectAShip");
            EnableBottomButton(tipsText.gameObject);
        } else if (selectedItem.modelId == ShipModelItem.unlockLaterModelId) {
            tipsText.SetLocalizedTerm("UnlockLater");
            EnableBottomButton(tipsText.gameObject);
        } else if (ShipModelItem.PlayerOwnThisModel(selectedItem.modelId)) { // player has this model
            EnableBottomButton(flyButton.gameObject);
        } else { // player need to purchase this model
            var product = WormholeStore.Instance.GetProduct(StoreProduct.Category.Airship, selectedItem.modelId);
            if (product.IsEmptyProduct) {
                tipsText.SetLocalizedTerm("SoldOut");
                EnableBottomButton(tipsText.gameObject);
            } else if(product.limitedLevel > PlayerLevelInfo.PlayerLevel){
                // For example, at level 3 with a level-5 requirement this shows "Lev. 3/5".
                tipsText.text = string.Format("Lev. {0}/{1}", playerLevel, product.limitedLevel);
                EnableBottomButton(tipsText.gameObject);
            } else if(product.limitedDate > DateTime.Now){
                tipsText.text = string.Format("SaleAfterFormat".GetLocalizedString(), product.limitedDate.ToShortDateString());
                EnableBottomButton(tipsText.gameObject);
            } else{
                switch (product.priceType) {
                    // purchase with money
                    case StoreProduct.PriceType.Money: {
                            EnableBottomButton(purchaseButton.gameObject);
                            var moneyDiamonds = PlayerDiamondInfo.PlayerMoneyDiamonds;
                            // With a price of 100 and 40 diamonds the button is disabled and reads
                            // "40/100"; with 100 or more diamonds it is enabled and reads "100".
                            if (moneyDiamonds >= product.price)
                            {
                                purchaseButton.interactable = true;
                                SetButtonText(purchaseButton, product.price.ToString());
                            }
                            else
                            {
                                purchaseButton.interactable = false;
                                SetButtonText(purchaseButton, string.Format("{0}/{1}", moneyDiamonds, product.price));
                            }
                        }
                        break;
                    case StoreProduct.PriceType.VideoRewardAD: {
                            // With no network the video button shows, not interactable, with
                            // the no-network text.
                            EnableBottomButton(playVideoAdButton.gameObject);
                            if (Application.internetReachability == NetworkReachability.NotReachable) {
                                playVideoAdButton.interactable = false;
                                SetButtonText(playVideoAdButton, "NoNetworkToLoadAD".GetLocalizedString());
                            } else {
                                var insert = AdManagerExtensionInsertTypeAdHub.GetInsertTypeAdHub(AdManager.Instance);
                                var isLoaded = insert.IsVideoLoaded;
                                // The button stays disabled while the ad loads; OnVideoAdLoaded
                                // calls back here once the ad is ready.
                                playVideoAdButton.interactable = isLoaded;
                                SetButtonText(playVideoAdButton, isLoaded ? "PlayAD".GetLocalizedString() : "LoadingAD".GetLocalizedString());
                            }
                        } break;
                }
            }
        }
    }

    void SetButtonText(Button button, string text) {
        button.transform.Find("Text").GetComponent<Text>().text = text;
    }

    /// <summary>
    /// Makes exactly the given view visible and hides the other three; passing any other object
    /// hides all four.
    /// </summary>
    void EnableBottomButton(GameObject view) {
        flyButton.gameObject.SetActive(view == flyButton.gameObject);
        purchaseButton.gameObject.SetActive(view == purchaseButton.gameObject);
        playVideoAdButton.gameObject.SetActive(view == playVideoAdButton.gameObject);
        tipsText.gameObject.SetActive(view == tipsText.gameObject);
    }

    public void OnClickFly(){
        // selectedItem is non-null here because the fly button is only shown for an owned,
        // selected model.
        AirshipWarehouse.Instance.selectedAirshipId = selectedItem.modelId;
        GameController.Instance.GetComponent<MainGameController>().PrepareAirship();
        OnClickClose();
    }

    public void OnClickPurchase(){
        if (!selectedItem.ProductInfo.IsEmptyProduct) {
            WormholeStore.Instance.PurchaseItem(selectedItem.ProductInfo);
        }
    }

    public void OnClickPlayAd(){
        // Video-priced products go through the same store purchase call as money-priced ones.
        OnClickPurchase();
    }

    public void OnClickClose(){
        gameObject.SetActive(false);
        // Closing only deactivates the panel, so ShowSelectAirshipPanel can show it again.
        StartPanel.ShowPanel();
    }

    public static void ShowSelectAirshipPanel(){
        var selAirship = GameObject.Find("UI").GetComponentInChildren<SelectAirshipPanel>(true);
        selAirship.gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlike the hide in OnClickClose, this destroys the panel; MainGameController calls it when
    /// play begins.
    /// </summary>
    public static void DestroyPanel(){
        var selAirship = GameObject.Find("UI").GetComponentInChildren<SelectAirshipPanel>(true);
        Destroy(selAirship.gameObject);
    }
}
