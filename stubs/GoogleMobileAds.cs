// Stand-in for Google's ads plug-in: the two types that the ad-client interfaces name. Nothing calls
// those interfaces, so the types are empty.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}

	public class AdRequest
	{
	}
}
