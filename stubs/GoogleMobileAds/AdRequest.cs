// Plain stand-in for the Google Mobile Ads SDK's request and size types: plain values, since no
// ad service can be reached here.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
    }
}
