// Stand-in for the Google Mobile Ads class that CustomNativeEventArgs carries; nothing calls a member of it.
namespace GoogleMobileAds.Api
{
	public class CustomNativeTemplateAd { }
}
