/*
 * Holds the keys, unit IDs and placement tags for several ad networks as constants, plus static
 * flags and ad objects shared across the game. The static entry points check
 * PreferenceManager.AdsRemoved before loading or showing ads, while hiding runs regardless.
 * Upsight content is shown by looking up an UpsightAdmanager component by tag and passing it a
 * placement tag. The instance handlers have the signatures of Google Mobile Ads events and log
 * each one, and a loaded banner leads to showAdmob.
 */
using UnityEngine;
using System;
using GoogleMobileAds.Api;


/// <summary>
/// A plain class rather than a MonoBehaviour, so its static members are reached without a scene
/// object, but the instance event handlers need an AdManager created with new.
/// </summary>
public class AdManager  {

	public const string TAPJOY_APP_SECRET_KEY = "TAPJOY_APP_SECRET_KEY_PLACEHOLDER";
	public const string TAPJOY_APP_ID = "TAPJOY_APP_ID_PLACEHOLDER";
	public const string TAPJOY_RECONNECT_ID = "TAPJOY_RECONNECT_ID_PLACEHOLDER";

	public const string FB_LIKE = "https://www.facebook.com";

	public const string CB_APPID = "CHARTBOOST_APP_ID_PLACEHOLDER";
	public const string CB_APPSIGNATURE = "CHARTBOOST_APP_SIGNATURE_PLACEHOLDER";

	public const string HeyzapSDK_PublisherID = "HEYZAP_PUBLISHER_ID_PLACEHOLDER";//Heyzap

	public const string AdMob_BannerAd = "ADMOB_BANNER_UNIT_ID_PLACEHOLDER";
	public const string AdMob_AllInterstitial = "ADMOB_INTERSTITIAL_UNIT_ID_PLACEHOLDER";

	//	UPSIGHT PUBLISHER CONTENT PLACEMENT 
	// CONTENT IDS 

	public const string PH_GAMELAUNCH = "game_launch"; //through game launch
	/// <summary>
	/// Each PH_ value is a placement tag meant to be passed to ShowPHContent, which forwards it
	/// unchanged to SendContentRequest.
	/// </summary>
	public const string PH_GAMERESUME = "game_resume"; //through game resume
	public const string PH_LEVELCOMPLETE = "level_complete"; //through level complete
	public const string PH_STOREOPEN = "store_open"; //through store
	public const string PH_MAINMENU = "main_menu"; //through menu
	public const string PH_MOPUB	= "mopub_ads";//baackup for mopub is not getting load

	//	PLACEMENT ID 
	public const string PH_MOREGAMES = "more_games"; //place in top right of more games screen

	public const string PH_GANGWARSPROMO = "gangwars_promo"; //gangwars promo slider on main menu
	public const string PH_GANGWARSLEADERBOARDPROMO = "gangwars_leaderboard_promo"; //gangwars promo on leaderboard scene

	public const string PH_INAPPOPEN = "iap_open"; //	when we open iapopen

	// AMAZON

	public const int P_ANDROID = 0;
	/// <summary>
	/// PLATFORM below holds one of these two values and is set to 0, the P_ANDROID value.
	/// </summary>
	public const int P_AMAZON = 1;

	// SET THIS VALUE
	public const int PLATFORM = 0;

	// MOPUB
	public const string MP_BannerAd = "MOPUB_BANNER_UNIT_ID_PLACEHOLDER";
	public const string MP_AllInterstitial = "MOPUB_INTERSTITIAL_UNIT_ID_PLACEHOLDER";


	/// <summary>
	/// Static fields like these keep their values for the whole run of the app, across scene loads,
	/// until code resets them.
	/// </summary>
	public static bool Islaunched = false;

	//--Rate US popUp
	public static bool isRateUsShowing = false;

	public static bool TAPJOY_INIT = false;


	/// <summary>
	/// Shared banner and interstitial objects; being static, at most one of each is held at a time.
	/// </summary>
	public static BannerView bannerView;
	public static InterstitialAd interstitial;
	public static bool isBannerLoaded;
	public static bool areAdsInitialized = false;
	public static bool isExitPressed = false;
	public static bool showInterstatialWhenLoaded ;

	public static void RequestAdmobBanner(){
	}
	
	public static void ShowAdmobBanner(){
	}
	
	public static void HideAdmobBanner(){
	}

	public static void RequestAdMobInterstitial(){
	}

	public static void ShowAdmonInterstitial(){
	}



	public static void cacheChartBoost(){
	}
	public static void showChartBoost(){
	}







	//Admob

	public static void loadBanner() {
		
		if(!PreferenceManager.AdsRemoved){
			try{
			}
			catch{
			}
			
		}
	}
	
	public static void showAdmob() {
		
		if(!PreferenceManager.AdsRemoved){// Remove
			try{
			}catch {
			}
		}
	}
	
	public static void hideAdmob() {

		try{
			// Unlike loadBanner and showAdmob, hiding is not gated on AdsRemoved, so it can still
			// run after ads were removed.
			UnityEngine.Debug.Log ("Banner is now Hide");
		}catch{
		}
	}



	// Upsight 

	public static void ShowPHContent(string tag){

		// Once ads are removed, no Upsight content request is sent for any tag.
		if(!PreferenceManager.AdsRemoved){
			upSightAdmanager.SendContentRequest(tag);
		}
		else{
		}
	}

	/*
	 * Mopub
	*/

	public static void LoadMopubInterstitial(){
		if(!PreferenceManager.AdsRemoved){
			try{
			}catch{
			}
		}
	}

	public static void ShowMopubInterstitial(){
		if(!PreferenceManager.AdsRemoved){
			try{
			}
			catch{
			}
		}
	}
	




	public static UpsightAdmanager upSightAdmanager{
		get{
			// Searched anew on every access; FindGameObjectWithTag returns null when no object
			// carries the tag, and calling GetComponent on that null throws, so a scene using
			// ShowPHContent needs an object tagged UpsightManager.
			return GameObject.FindGameObjectWithTag("UpsightManager").GetComponent<UpsightAdmanager>();
		}
	}
#region GOOGLE ADS METHODS

	public void HandleAdLoaded(object sender, System.EventArgs args) {
		Debug.Log ("HandleAdLoaded event received.");
		// showAdmob applies its own AdsRemoved check, so this path also respects ad removal.
		showAdmob ();
	}
	
	/// <summary>
	/// args.Message carries the failure text from the ad SDK; here it is only logged.
	/// </summary>
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		Debug.Log ("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

	public void HandleAdOpened(object sender, System.EventArgs args) {
		Debug.Log("HandleAdOpened event received");
		
	}
	
	/// <summary>
	/// Private, unlike the other handlers, so it can only be subscribed from inside this class.
	/// </summary>
	private void HandleAdClosing(object sender, System.EventArgs args) {
		Debug.Log("HandleAdClosing event received");
	}
	
	public void HandleAdClosed(object sender, System.EventArgs args) {
		Debug.Log("HandleAdClosed event received");
	}
	public void HandleAdLeftApplication(object sender, System.EventArgs args) {
		Debug.Log("HandleAdLeftApplication event received");
	}
	
	public void HandleInterstitialLoaded(object sender, System.EventArgs args) {
		Debug.Log ("HandleInterstitialLoaded event received.");
	}
	
	public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		Debug.Log ("HandleInterstitialFailedToLoad event received with message: " + args.Message);
	}
	
	public void HandleInterstitialOpened(object sender, System.EventArgs args) {
		Debug.Log("HandleInterstitialOpened event received");
		
	}
	
	private void HandleInterstitialClosing(object sender, System.EventArgs args) {
		Debug.Log("HandleInterstitialClosing event received");
	}
	
	public void HandleInterstitialClosed(object sender, System.EventArgs args) {
		Debug.Log("HandleInterstitialClosed event received");
	}
	
	public void HandleInterstitialLeftApplication(object sender, System.EventArgs args) {
		Debug.Log("HandleInterstitialLeftApplication event received");
	}
	

	#endregion





}
