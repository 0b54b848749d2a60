// Stand-in for the Google Mobile Ads Unity plugin (v3): AdRequest and its Builder, carrying nothing.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
