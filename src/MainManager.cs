/*
 * Drives the main menu. On first launch it shows the privacy policy until it is accepted, after
 * which the menu elements animate in, and later launches go straight to the animation. Each panel
 * has a bool flag, and Update uses these flags so Escape closes the single open panel or opens the
 * exit panel when none is open. Buttons open panels, request ads or purchases, and load the Garage
 * scene, and the coin total is refreshed from PlayerPrefs every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainManager : MonoBehaviour {

	[Header("Text")]
	public GameObject noInternet;
	public GameObject nativePlay;
	public Text totalCoin;

	[Header("Panel")]
	public GameObject settingPanel,privacyPolicyPanel,exitpanel,
	shopPanel,freeCashPanel,loading;

	[Header("Lean Tween")]
	public GameObject rateUs,moreGame,PrivacyBtn,header, footer,
	shine,exitshine, settingshine,privacyshine;

	[HideInInspector]
	bool isExit,isSetting;

	bool isPrivacyPolicy;
	bool isShop;
	bool isFreeCash;

	// Use this for initialization
	void Start () {
		
		// A FirstTime value of 0, which is also the default when the key is missing, means the
		// policy has not been accepted yet. OnPrivacyPolicyAccept sets it to 1.
		if(PlayerPrefs.GetInt("FirstTime")==0){
			nativePlay.SetActive(false);
			privacyPolicyPanel.SetActive(true);
		}else{
			privacyPolicyPanel.SetActive(false);
			nativePlay.SetActive(true);
			StartCoroutine(Wait());

		}

		// Scaled time is reset to 1 because the waits in the intro coroutine use WaitForSeconds,
		// which depends on it.
		Time.timeScale=1;
	}
	
	// Update is called once per frame
	void Update () {
		totalCoin.text="$"+PlayerPrefs.GetInt("TotalEarning");

		// Each branch needs exactly one flag set, or none for the first branch. If two flags are
		// set at once, Escape does nothing.
		if(Input.GetKeyDown(KeyCode.Escape) && !isExit && !isSetting && !isPrivacyPolicy && !isShop && !isFreeCash){
			isExit=true;
			exitpanel.SetActive(true);
		}else if(Input.GetKeyDown(KeyCode.Escape) && isExit && !isSetting && !isPrivacyPolicy && !isShop && !isFreeCash){
			isExit=false;
			exitpanel.SetActive(false);
		}else if(Input.GetKeyDown(KeyCode.Escape) && !isExit && isSetting && !isPrivacyPolicy && !isShop && !isFreeCash){
			isSetting=false;
			settingPanel.SetActive(false);
		}else if(Input.GetKeyDown(KeyCode.Escape) && !isExit && !isSetting && isPrivacyPolicy && !isShop && !isFreeCash){
			isPrivacyPolicy=false;
			nativePlay.SetActive(true);
			privacyPolicyPanel.SetActive(false);
		}else if(Input.GetKeyDown(KeyCode.Escape) && !isExit && !isSetting && !isPrivacyPolicy && isShop && !isFreeCash){
			isShop=false;
			shopPanel.SetActive(false);
		}else if(Input.GetKeyDown(KeyCode.Escape) && !isExit && !isSetting && !isPrivacyPolicy && !isShop && isFreeCash){
			// Leaving the free-cash panel sets isShop again, as OnFreeCashBack does, so the next
			// Escape closes the shop panel.
			isShop=true;
			isFreeCash=false;
			freeCashPanel.SetActive(false);
		}
	}

	//Exit the game
	public void OnExit(){
		isExit=true;
		exitpanel.SetActive (true);
		// PunchScale on the panel's first child gives it a 1.5 x/y bounce over 1 s, and the
		// settings and free-cash panels use the same effect.
		iTween.PunchScale (exitpanel.transform.GetChild(0).gameObject, iTween.Hash ("x", 1.5f, "y", 1.5f, "time", 1f));
	}
	public void OnExitYes(){
		Application.Quit ();
	}
	public void OnExitNo(){
		isExit = false;
		exitpanel.SetActive (false);
	}

	//Setting the game
	public void OnSetting(){
		isSetting = true;
		settingPanel.SetActive (true);
		iTween.PunchScale (settingPanel.transform.GetChild(0).gameObject, iTween.Hash ("x", 1.5f, "y", 1.5f, "time", 1f));
	}
	public void OnSettingNo(){
		isSetting = false;
		settingPanel.SetActive (false);
	}
	public void OnPlay(){
		AdsLoader.instance.MainMenuStart_Ads();
		// Shows the loading overlay and then loads Garage through bl_SceneLoader after the ad
		// request.
		loading.SetActive(true);
			bl_SceneLoader._instance.LoadLevel("Garage");
	}

	//Privacy policy and the Terms for using the game
	public void OnPrivacyPolicy(){
		isPrivacyPolicy=true;
		nativePlay.SetActive(false);
		privacyPolicyPanel.SetActive(true);
	}
	/// <summary>
	/// Records acceptance so later launches skip the policy, and starts the menu intro.
	/// </summary>
	public void OnPrivacyPolicyAccept(){
		isPrivacyPolicy=false;
		privacyPolicyPanel.SetActive(false);
		nativePlay.SetActive(true);
		StartCoroutine (Wait());
		PlayerPrefs.SetInt("FirstTime",1);
	}
	//This is for visiting the Privacy Policy page
	public void OnPrivacyPolicyVisit(){
		Application.OpenURL ("https://privacy.example/policy");
	}

	//Shop for buying the Car
	public void OnShop(){
		isShop=true;
		shopPanel.SetActive(true);
	}
	public void OnShopBack(){
		isShop=false;
		shopPanel.SetActive(false);
	}

	//Free Cash by watching ads and getting cash
	public void OnFreeCashPanel(){
		// Opening free cash clears isShop so the Escape handling sees only this panel as open.
		isShop=false;
		isFreeCash=true;
		freeCashPanel.SetActive(true);
		iTween.PunchScale (freeCashPanel.transform.GetChild(0).gameObject, iTween.Hash ("x", 1.5f, "y", 1.5f, "time", 1f));
	}
	public void OnFreeCashBack(){
		isShop=true;
		isFreeCash=false;
		freeCashPanel.SetActive(false);
	}


	public void OnWatchVideo(){
		// Without a connection it shows the notice, and noInternetHere hides it 2 s later.
		// Otherwise it requests the reward ad.
		if(Application.internetReachability == NetworkReachability.NotReachable){
			noInternet.SetActive(true);
			Invoke("noInternetHere",2f);
		}else{
			AdsLoader.instance.FreeCash();
		}
	}

	//This isfor hide the notification for no internet Reachability
	void noInternetHere(){
		noInternet.SetActive(false);
		CancelInvoke("noInternetHere");
	}


	//Rate us for clicking on the playstore rating
	public void OnRateUS (){
		Application.OpenURL("market://details?id=" + Application.identifier);
	}

	//For All the animation in the menu Animated
	IEnumerator Wait(){
		yield return new WaitForSeconds (0.5f);
		LeanTween.move (header.GetComponent<RectTransform> (), Vector3.zero, 0.1f).setEaseSpring().setIgnoreTimeScale(true);
		LeanTween.move (footer.GetComponent<RectTransform> (), Vector3.zero, 0.1f).setEaseSpring().setIgnoreTimeScale(true);
		yield return new WaitForSeconds (0.5f);
		LeanTween.move (rateUs.GetComponent<RectTransform> (), Vector3.zero, 0.1f).setEaseSpring().setIgnoreTimeScale(true);
		LeanTween.move (moreGame.GetComponent<RectTransform> (), Vector3.zero, 0.3f).setEaseSpring().setIgnoreTimeScale(true);
		LeanTween.move (PrivacyBtn.GetComponent<RectTransform> (), Vector3.zero, 0.4f).setEaseSpring().setIgnoreTimeScale(true);
		yield return new WaitForSeconds (0.5f);
		LeanTween.move (shine.GetComponent<RectTransform> (), Vector3.zero, 0.4f).setEaseSpring().setIgnoreTimeScale(true);
	}

	//For purchasing the product in the store card
	public void OnPurchase(string id){
		// Passes the product id straight to the PurchasingScript singleton.
		PurchasingScript.instance.BuyProductID (id);

	}
}
