/*
 * Drives the level-selection screen. On awake it reads the unlocked level count from PlayerPrefs,
 * opens that many level buttons and highlights the newest one. Button handlers either pick a
 * level, which is stored and handed to VehicleSelection.Play, or open the shop, free-cash and
 * settings panels, each tracked by a bool flag. Update reads those flags so that Escape closes the
 * open panel, or returns to the main menu when none is open.
 */
using UnityEngine;
using GarlerexGames;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour
{
    public static LevelSelection instance;
	public GameObject loading;
	public GameObject shopPanel, freeCashPanel;
    public GameObject noInternet;
    public GameObject settingPanel;
    public Transform[] levelsHolder;
	private int unlockLevelNum;
	private int levelNumber;
    private bool isShop, isFreeCash, isSetting;

    private void Awake()
    {
        // Keeps the device screen from dimming while this menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;


        instance = this;
        // GetInt returns 0 when the key is absent, so the first run seeds one unlocked level.
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        }
        else
        {
            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        }
        unlockLevels(unlockLevelNum);
    }
	// Use this for initialization
	void Start ()
	{
        Time.timeScale = 1;
		levelNumber = 1;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Each branch needs exactly one panel flag set, and none of them fires while
		// VehicleSelection reports isInsuff.
		if (Input.GetKeyDown(KeyCode.Escape)&&!isSetting && !isShop && !isFreeCash && !VehicleSelection.instance.isInsuff)
		{
			loading.SetActive(true);
			bl_SceneLoader._instance.LoadLevel ("MainMenu");
		}
        else if (Input.GetKeyDown(KeyCode.Escape) && isSetting && !isShop && !isFreeCash && !VehicleSelection.instance.isInsuff)
        {
            isSetting = false;
            settingPanel.SetActive(false);
        }
        else if (Input.GetKeyDown(KeyCode.Escape) && !isSetting && isShop && !isFreeCash && !VehicleSelection.instance.isInsuff)
        {
            isShop = false;
            shopPanel.SetActive(false);
        } 
        else if (Input.GetKeyDown(KeyCode.Escape) && !isSetting && !isShop && isFreeCash && !VehicleSelection.instance.isInsuff)
        {
            // Closing free cash falls back to the shop state, matching OnFreeCashBack.
            isShop = true;
            isFreeCash = false;
            freeCashPanel.SetActive(false);
        }

    }

    /// <summary>
    /// For the first num holders, this hides child 1's first child and child 2, stops the
    /// BubbleFast on child 0 and enables the Button; a num above levelsHolder.Length throws. With
    /// num 3, holders 0 to 2 become clickable, and then only holder 2 gets its marker and pulse
    /// back.
    /// </summary>
    private void unlockLevels(int num)
    {
        for (int i = 0; i < num; i++)
        {
            levelsHolder[i].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            levelsHolder[i].transform.GetChild(2).gameObject.SetActive(false);
            levelsHolder[i].transform.GetChild(0).gameObject.GetComponent<BubbleFast>().enabled=false;

            levelsHolder[i].GetComponent<Button>().interactable = true;

        }

        levelsHolder[unlockLevelNum-1].transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        levelsHolder[unlockLevelNum-1].transform.GetChild(0).gameObject.GetComponent<BubbleFast>().enabled = true;

    }

    public void LoadLevel(int levelNum)
    {
        // Moves the marker by clearing it on every unlocked holder and then setting it on the
        // chosen one, even if that level is locked.
        for (int i = 0; i < unlockLevelNum; i++)
        {
            levelsHolder[i].transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
            levelsHolder[i].transform.GetChild(0).gameObject.GetComponent<BubbleFast>().enabled = false;
        }
        levelsHolder[levelNum-1].transform.GetChild(1).GetChild(0).gameObject.SetActive(true);
        levelsHolder[levelNum-1].transform.GetChild(0).gameObject.GetComponent<BubbleFast>().enabled = true;

        // Only an unlocked level is saved under Level and starts play; with 3 levels unlocked,
        // picking 5 only moves the marker.
        if(unlockLevelNum >= levelNum)
        {
            PlayerPrefs.SetInt("Level", levelNum);
            VehicleSelection.instance.playButton.GetComponent<Button>().interactable = true;
            VehicleSelection.instance.playButton.GetComponent<BubbleFast>().enabled = true;
            VehicleSelection.instance.Play();
        }
    }

    public void LoadPlay ()
	{
		   loading.SetActive(true);
        // The AdsLoader call runs before the scene load begins.
        AdsLoader.instance.MainMenuStart_Ads();
        bl_SceneLoader._instance.LoadLevel("Game Play");
    }
	public void BackButton()
	{
		loading.SetActive(true);
		bl_SceneLoader._instance.LoadLevel ("MainMenu");
    }

  
	private void LoadLevelFinally()
	{
		loading.SetActive(true);
        bl_SceneLoader._instance.LoadLevel ("Game Play");
	}

    public void OnShop()
    {
        isShop = true;
        shopPanel.SetActive(true);
    }

    public void OnShopBack()
    {
        isShop = false;
        shopPanel.SetActive(false);
    }


    public void OnFreeCashPanel()
    {
        // Clearing isShop lets Escape close the free-cash panel first instead of the shop.
        isShop = false;
        isFreeCash = true;
        freeCashPanel.SetActive(true);
        iTween.PunchScale(freeCashPanel.transform.GetChild(0).gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1f));

    }

    public void OnFreeCashBack()
    {
        isShop = true;
        isFreeCash = false;
        freeCashPanel.SetActive(false);
    }

    public void OnSetting()
    {
        isSetting = true;
        settingPanel.SetActive(true);
        iTween.PunchScale(settingPanel.transform.GetChild(0).gameObject, iTween.Hash("x", 1.5f, "y", 1.5f, "time", 1f));
    }

    public void OnSettingNo()
    {
        isSetting = false;
        settingPanel.SetActive(false);
    }

    public void OnWatchVideo()
    {
        // Without a connection, a notice shows for two seconds instead of calling
        // AdsLoader.FreeCash.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            noInternet.SetActive(true);
            Invoke("noInternetHere", 2);
        }
        else
        {

            AdsLoader.instance.FreeCash();

        }
    }

    void noInternetHere()
    {
        noInternet.SetActive(false);
        // Cancels any other pending noInternetHere calls, such as ones from a repeated tap.
        CancelInvoke("noInternetHere");
    }


    public void OnPurchase(string id)
    {
        // Passes the product id unchanged to PurchasingScript.
        PurchasingScript.instance.BuyProductID(id);
    }



}
