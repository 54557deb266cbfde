// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api), an ad service that is not rebuilt:
// only the types AdManager names.
using System;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
	}

	public class InterstitialAd
	{
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}
}
