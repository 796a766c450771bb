using UnityEngine;
using System;

/// <summary>
/// Holds the products of one category for sale, set in the Inspector.
/// </summary>
public class StoreProductProvider : MonoBehaviour {
    public StoreProduct.Category category;
    /// <summary>
    /// Available products. Set in Inspector
    /// </summary>
    public StoreProduct[] products;

    /// <summary>
    /// Search for available product with model id provided. Return StoreProduct.Empty if not found.
    /// </summary>
    /// <returns>The product by model identifier.</returns>
    /// <param name="modelId">Model identifier.</param>
    public StoreProduct searchProductBy(string modelId){
        // The first product whose modelId matches is returned, so duplicate modelIds hide the
        // later entries.
        foreach (var item in products) {
            if (item.modelId == modelId) {
                return item;
            }
        }
        // Never returns null, because StoreProduct is a struct; callers test IsEmptyProduct
        // instead.
        return StoreProduct.Empty;
    }
}

[Serializable]
public struct StoreProduct {
    public enum Category {
        Airship,
        GalaxyPassport
    }

    public enum PriceType {
        Money,
        VideoRewardAD
    }

    /// <summary>
    /// ProductId in In-App-Purchase config.
    /// </summary>
    public string pid;
    /// <summary>
    /// The model identifier in Airship Model asset  or whatever Model assets.
    /// </summary>
    public string modelId;
    /// <summary>
    /// The product type.
    /// </summary>
    public Category type;
    /// <summary>
    /// The type of the price.
    /// </summary>
    public PriceType priceType;
    /// <summary>
    /// Price will be used with priceType. If price type is diamonds, it indicates how many diamonds to purchase,
    /// if type is video, it indicates how many video to purchase (but maybe you only need watch once to unlock it).
    /// </summary>
    public int price;
    /// <summary>
    /// The player level requirement.
    /// </summary>
    public int limitedLevel;
    /// <summary>
    /// The limited date that the product could be purchased.
    /// </summary>
    public DateTime limitedDate;

    /// <summary>
    /// A product counts as empty when modelId is null, which is the case for a default struct such
    /// as Empty; an entry with an empty string modelId is not treated as empty.
    /// </summary>
    public bool IsEmptyProduct {
        get {
            return modelId == null;
        }
    }

    /// <summary>
    /// A new default value on every read, with all strings null, price 0 and limitedDate at
    /// DateTime.MinValue.
    /// </summary>
    public static StoreProduct Empty {
        get {
            return new StoreProduct();
        }
    }
}
