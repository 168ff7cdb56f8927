// Stand-in for Google's mobile ads library (GoogleMobileAds.Api), which needs the phone and the ad
// service: no ad is fetched or shown. A banner keeps what it was asked to show, for the host to print.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        /// <summary>The banner loaded last, as the screen would show it.</summary>
        public static BannerView shown;
        public readonly string adUnitId;
        public readonly AdSize size;
        public readonly AdPosition position;
        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.size = size;
            this.position = position;
        }
        public void LoadAd(AdRequest request) => shown = this;
    }

    public interface ICustomInAppPurchase
    {
        string ProductId { get; }
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>Its values are passed on as ints; no member is named by the callers.</summary>
    public enum PurchaseResolutionType { }
}
