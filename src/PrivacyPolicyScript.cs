/*
 * Runs the consent flow before the main menu. Awake asks MoPub to load its consent dialog.
 * showPopup shows the game's own privacy popup when consent is still unknown and that popup has
 * not been marked shown, and otherwise goes straight to MoPub's dialog. Accepting marks the popup
 * shown, requests a permission through MainMenuScript and then may show MoPub's dialog, while
 * closing sets IronSource consent to false. loadMainMenu resets menu flags, switches scenes,
 * toggles banners and starts content requests.
 */
using UnityEngine;
using Prime31;

public class PrivacyPolicyScript : MonoBehaviour
{
	public GameObject ralvenixPrivacyPopup;

	public GameObject closeButton;

	public GameObject privacyContentIOS;

	public GameObject privacyContentAndroid;

	public static PrivacyPolicyScript instance;

	private bool isPolicyPopupShowing= false;

	public string privacyUrl = "http://www.studio.example/corporate/privacy-policy.asp";

	public string termsOfServiceUrl = "http://www.studio.example/corporate/terms-of-service.asp";


	private void Awake()
	{
		MoPubAndroid.LoadConsentDialog();
	}

	private void Start()
	{
	}

	public void showPopup(){
		// Both the accept and close handlers set this flag, so once either has run, later calls go
		// straight to MoPub's dialog.
		if(MoPubAndroid.CurrentConsentStatus == MoPubAndroid.Consent.Status.Unknown && RALVENIXGameConstants.MopubGDPRPopupShown==false){
			isPolicyPopupShowing = true;
			GAHelper.LogFireBaseEvent("gdpr_popup_shown", "shown", "shown");
			ralvenixPrivacyPopup.SetActive(true);
			// Only the Android version of the popup content is made visible.
			privacyContentAndroid.SetActive(true);
			privacyContentIOS.SetActive(false);
		}
		else{
			MoPubAndroid.ShowConsentDialog();
		}
	}


	public void AcceptRALVENIXPrivayPolicy(){
		GAHelper.LogFireBaseEvent("gdpr_popup_accept", "tap", "tap");
		ralvenixPrivacyPopup.SetActive(false);
		// The flag must be set before showMoPubConsent, because that method requires it to be
		// true.
		RALVENIXGameConstants.MopubGDPRPopupShown = true;

		isPolicyPopupShowing = false;
		MainMenuScript.instance.RequestPermission();
		showMoPubConsent();
	}

	public void showMoPubConsent()
	{
		// All four must hold: network available, consent rules applicable, consent status still
		// unknown, and the game's own popup already marked shown.
		if(EventButtonUtility.NetworkAvailable(false, "Please connect to the network and try again.", "OK") && 
			RALVENIXAdHelper.IsGDPRApplicable() && MoPubAndroid.CurrentConsentStatus == MoPubAndroid.Consent.Status.Unknown && RALVENIXGameConstants.MopubGDPRPopupShown)
		{
			MoPubAndroid.ShowConsentDialog();
		}
	}

	public void loadMainMenu()
	{
		GAHelper.LogFireBaseEvent("install_day_count", "count", (int)DateMaster.instance.returnInstallationDay());
		GAHelper.LogEvent("Start Game", "Tap");
		GAHelper.LogRichEvent("Start Game", new string[0]);

		// Resets the static menu flags before changing scene, so values left from an earlier visit
		// do not carry into this one.
		MainMenuScript.fromIngame = false;
		MainMenuScript.doOpenWinner = false;
		MainMenuScript.doOpenVoting = false;
		MainMenuScript.doOpenStyleEvent = false;
		MainMenuScript.doOpenStyleDiary = false;
		GameDatas.isSetting = false;

		GameMethods.changeScene("MainMenu", "Intro", "Scene");

		RALVENIXAdHelper.ToggleBanner(true);
		RALVENIXAdHelper.ToggleExitBanner(false);

		DownloadingContent.instance.getOnlineContest();
		OnlineAPIHelper.instance.getPastBGS();
	}
		
	public void openPrivayPolicyURL()
	{

		GAHelper.LogFireBaseEvent("gdpr_popup_pp", "tap", "tap");
		// The link opens only when the network check passes.
		if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
		{
			Application.OpenURL(privacyUrl);
		}
	}

	public void openTermsOfServiceURL()
	{
		GAHelper.LogFireBaseEvent("gdpr_popup_tos", "tap", "tap");
		if (EventButtonUtility.NetworkAvailable(true, "Please connect to the network and try again.", "OK"))
		{
			Application.OpenURL(termsOfServiceUrl);
		}
	}

	public void closePrivacyPopup()
	{
		// Closing without accepting records a refusal with IronSource and still marks the popup
		// shown, so the next showPopup call goes to MoPub's dialog.
		IronSource.Agent.setConsent(false);
		RALVENIXGameConstants.MopubGDPRPopupShown = true;
		isPolicyPopupShowing = false;
		ralvenixPrivacyPopup.SetActive(false);
	}
}
