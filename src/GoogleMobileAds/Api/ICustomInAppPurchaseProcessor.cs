/*
 * Declares the in-app purchase contracts: a custom processor receives a purchase and reports its
 * outcome through RecordResolution with one of four resolution types, while a default processor
 * supplies an Android public key, checks whether a product id is valid and handles completed
 * results, which expose FinishPurchase.
 */
namespace GoogleMobileAds.Api
{
#pragma warning disable 1591

    public interface ICustomInAppPurchaseProcessor
    {
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }

    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        void RecordResolution(PurchaseResolutionType resolution);
    }

    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct
    }

    public interface IDefaultInAppPurchaseProcessor
    {
        string AndroidPublicKey { get; }

        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
        bool IsValidPurchase(string sku);
    }

    public interface IInAppPurchaseResult
    {
        string ProductId { get; }

        void FinishPurchase();
    }

#pragma warning restore 1591
}
