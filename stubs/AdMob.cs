// Stand-in for the AdMob ad service's Unity plugin (GoogleMobileAds.Api): it shows no ad, it logs each interstitial
// the game asks it to show.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		private readonly string adUnitId;
		private int shown;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void Show()
		{
			Debug.Log("AdMob interstitial " + adUnitId + " shown, " + ++shown + " so far");
		}
	}
}
