// Stand-in for the Unity IAP store (UnityEngine.Purchasing), no billing. The store answers unpaid: a purchase fails
// with PaymentDeclined. Only a test's own call may set Store.approvePurchases; only then is a purchase processed.
using System.Collections.Generic;

namespace UnityEngine.Purchasing;

public interface IStoreListener
{
    void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
    void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
}

public interface IStoreController
{
    ProductCollection products { get; }
    void InitiatePurchase(Product product);
}

public interface IExtensionProvider { }

public enum ProductType { NonConsumable }
public enum PurchaseProcessingResult { Complete }
public enum PurchaseFailureReason { PaymentDeclined }
public enum InitializationFailureReason { }

public class ProductDefinition
{
    public string id, storeSpecificId;
}

public class Product
{
    public ProductDefinition definition;
    public bool availableToPurchase;
}

public class ProductCollection : List<Product>
{
    public Product WithID(string id) => Find(p => p.definition.id == id);
}

public class PurchaseEventArgs
{
    public Product purchasedProduct;
}

public class StandardPurchasingModule
{
    public static StandardPurchasingModule Instance() => new();
}

public class ConfigurationBuilder
{
    internal readonly ProductCollection products = new();
    public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new();
    /// <summary>
    /// The product type is not kept here; Unity keeps it in the product's definition.
    /// </summary>
    public void AddProduct(string id, ProductType type) =>
        products.Add(new Product { definition = new ProductDefinition { id = id, storeSpecificId = id }, availableToPurchase = true });
}

public static class UnityPurchasing
{
    public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
    {
        Store store = new Store { listener = listener, products = builder.products };
        // Calls OnInitialized before Initialize returns and never fails; Unity IAP answers
        // asynchronously once the store has connected.
        listener.OnInitialized(store, store);
    }
}

public class Store : IStoreController, IExtensionProvider
{
    public static bool approvePurchases;
    internal IStoreListener listener;
    public ProductCollection products { get; internal set; }

    public void InitiatePurchase(Product product)
    {
        if (approvePurchases)
        {
            listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
        }
        else
        {
            listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
