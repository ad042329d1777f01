// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.AdRequest (old plugin API, not rebuilt): an empty request.
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An ad request, made with AdRequest.Builder.
    /// </summary>
    public class AdRequest
    {
        private AdRequest()
        {
        }

        /// <summary>
        /// Builds an AdRequest.
        /// </summary>
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
