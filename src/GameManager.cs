/*
 * Holds shared game state on one component that Awake publishes as Instance, and shows an
 * interstitial ad built in Awake for the set unit id.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GameManager : MonoBehaviour {

	public static GameManager Instance;
	public string interstitialAdUnitId = "ca-app-pub-0000000000000000/0000000000";
	public bool IsSocialDialogOpen;
	public FACEBOOK_ACTION_FSM FACEBOOK_ACTION_STATE;
	// The item centred in the snap list, set by SnapScrollRect.
	public int CURR_ITEM_INDEX;
	public GameObject CURR_OBJECT;
	private InterstitialAd interstitial;

	void Awake()
	{
		Instance = this;
		interstitial = new InterstitialAd(interstitialAdUnitId);
	}

	public void showAdmobAd()
	{
		interstitial.Show();
	}
}
