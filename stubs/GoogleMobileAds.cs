// Stand-in for the Google Mobile Ads plugin: an interstitial that loads at once and "shows" by printing.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded, destroyed;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request) { loaded = !destroyed && request != null; }

		public bool IsLoaded() { return loaded; }

		// Shows once per load; an ad that is not loaded shows nothing.
		public void Show()
		{
			if (!loaded) return;
			loaded = false;
			Engine.Out.WriteLine("[ad] interstitial " + adUnitId);
		}

		public void Destroy() { destroyed = true; loaded = false; }
	}
}
