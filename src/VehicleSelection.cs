/*
 * Runs the vehicle selection screen, which shows one vehicle and its specs panel at
 * activeObjectIdx. The arrow handlers step that index. Each frame Update redraws the saved
 * TotalEarning balance, enables the arrows for the current position and calls SetLocks, which
 * rebuilds the buy, play and price panels from the saved flag Vehicle(idx+1). UnlockVehicle spends
 * earnings to set that flag. Play saves an owned index as Vehicle, which GameManager reads to pick
 * its vehicle. A notice reports a failed purchase or a locked vehicle, and OKFun closes it on a
 * timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class VehicleSelection : MonoBehaviour {

    public static VehicleSelection instance;
    /// <summary>
    /// SetLocks sets isLocked for the shown vehicle every frame. isInsuff is set only by a failed
    /// UnlockVehicle, and it is what lets Escape close the notice.
    /// </summary>
    public bool isLocked, isInsuff;
    public Text totalEarningTxt;
    /// <summary>
    /// One index shared by carList, car_Specs, car_Price and vehiclesPrices, so these arrays must
    /// list vehicles in the same order.
    /// </summary>
    public int activeObjectIdx;
    public Button rightButton, leftButton, buyBtn;
    public GameObject insuficientCash, playButton, owned;
    public GameObject[] carList, car_Specs, car_Price;
    public int[] vehiclesPrices;
    public GameObject vehicleLockImage,unlockedPanel;
   
    private void Awake()
    {
        // Restores normal time speed and keeps the device screen from dimming while the player
        // chooses.
        Time.timeScale = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Clearing the saved unlock flag before showing the panel means it appears only on the
        // first load after the flag is set.
        if (PlayerPrefs.GetInt("unlock") == 1)
        {
            PlayerPrefs.SetInt("unlock", 0);
            unlockedPanel.SetActive(true);
        }

    }
    // Use this for initialization
    void Start () {
        instance = this;
        // SetLocks reads this flag for index 0, so the first vehicle is always owned and playable.
        PlayerPrefs.SetInt("Vehicle1", 1);
       
        carList[activeObjectIdx].SetActive(true);
        car_Specs[activeObjectIdx].SetActive(true);
    }
	
	// Update is called once per frame
	void Update () {
        // Read every frame, so the balance changes as soon as UnlockVehicle spends from it.
        totalEarningTxt.text = "$ " + PlayerPrefs.GetInt("TotalEarning");
        // The max is the last carList index; with 6 vehicles, index 5 disables the right arrow.
        SetLeftRightButtons(activeObjectIdx, 0, carList.Length -1);
        SetLocks();
        if (Input.GetKeyDown(KeyCode.Escape) && isInsuff)
        {
            isInsuff = false;
            insuficientCash.SetActive(false);
        }

    }

    
    public void Play()
    {
        // isLocked comes from the SetLocks call of the latest frame, so only an owned vehicle is
        // saved as the choice.
        if (!isLocked)
        {
            PlayerPrefs.SetInt("Vehicle", activeObjectIdx);
        }
        else
        {
            // The locked case pops the notice with a punch scale and hides it after 2.5 seconds of
            // real time; isInsuff stays false, so Escape does not close this notice.
            insuficientCash.SetActive(true);
            iTween.PunchScale(insuficientCash,iTween.Hash("x",1.5f,"y",1.5f));
            LeanTween.delayedCall(2.5f, OKFun).setIgnoreTimeScale(true);
        }
      
    }
    public void LeftFun()
    {
        // There is no lower bound here; the index stays at 0 or above only because
        // SetLeftRightButtons disables the left arrow at 0.
        activeObjectIdx--;
        // The loop runs to car_Specs.Length but also indexes carList, so carList needs at least as
        // many entries.
        for(int i = 0; i < car_Specs.Length; i++)
        {
            car_Specs[i].SetActive(false);
            carList[i].SetActive(false);
        }
        car_Specs[activeObjectIdx].SetActive(true);
        carList[activeObjectIdx].SetActive(true);

    }
    public void RightFun()
    {
        // The index stays in range only because the right arrow is disabled at carList.Length - 1.
        activeObjectIdx++;
        for (int i = 0; i < car_Specs.Length; i++)
        {
            car_Specs[i].SetActive(false);
            carList[i].SetActive(false);
        }
        car_Specs[activeObjectIdx].SetActive(true);
        carList[activeObjectIdx].SetActive(true);

    }
    void SetLeftRightButtons(int number, int min, int max)
    {
        // The checks run in order, so with a single vehicle (min equals max) the last block wins:
        // right off, left on.
        if (number != min && number != max)
        {
            rightButton.interactable = true;
            leftButton.interactable = true;
        }
        if (number == min)
        {
            leftButton.interactable = false;
            rightButton.interactable = true;
        }
        
        if (number == max)
        {
            rightButton.interactable = false;
            leftButton.interactable = true;
        }

    }
    /// <summary>
    /// The timers started in Play and UnlockVehicle still fire after an early close, and they just
    /// hide the notice again.
    /// </summary>
    public void OKFun()
    {
        isInsuff = false;
        insuficientCash.SetActive(false);
    }
    /// <summary>
    /// The lock notice is flagged open only when the purchase fails and the notice shows.
    /// </summary>
    public void UnlockVehicle()
    {
        // Each branch needs the shown index, enough TotalEarning and an unset flag; for example,
        // index 2 with price 500 and 800 saved leaves 300 and sets Vehicle3 to 1. Index 0 and
        // vehicles already owned fall through to the notice.
        if (activeObjectIdx == 1 && PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrices[activeObjectIdx] && PlayerPrefs.GetInt("Vehicle2") == 0)
        {
            //Unlock vehicle 2
            PlayerPrefs.SetInt("TotalEarning", (PlayerPrefs.GetInt("TotalEarning") - vehiclesPrices[activeObjectIdx]));

            PlayerPrefs.SetInt("Vehicle2", 1);
            // The lock image hides at once; the next SetLocks swaps the buy button for play.
            vehicleLockImage.SetActive(false);

        }
        else if(activeObjectIdx == 2 && PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrices[activeObjectIdx] && PlayerPrefs.GetInt("Vehicle3") == 0)
        {
            //Unlock vehicle 3
            PlayerPrefs.SetInt("TotalEarning", (PlayerPrefs.GetInt("TotalEarning") - vehiclesPrices[activeObjectIdx]));

            PlayerPrefs.SetInt("Vehicle3", 1);
            vehicleLockImage.SetActive(false);

        }
        else if (activeObjectIdx == 3 && PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrices[activeObjectIdx] && PlayerPrefs.GetInt("Vehicle4") == 0)
        {
            //Unlock vehicle 4
            PlayerPrefs.SetInt("TotalEarning", (PlayerPrefs.GetInt("TotalEarning") - vehiclesPrices[activeObjectIdx]));

            PlayerPrefs.SetInt("Vehicle4", 1);
            vehicleLockImage.SetActive(false);

        }
        else if (activeObjectIdx == 4 && PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrices[activeObjectIdx] && PlayerPrefs.GetInt("Vehicle5") == 0)
        {
            //Unlock vehicle 5
            PlayerPrefs.SetInt("TotalEarning", (PlayerPrefs.GetInt("TotalEarning") - vehiclesPrices[activeObjectIdx]));

            PlayerPrefs.SetInt("Vehicle5", 1);
            vehicleLockImage.SetActive(false);

        }
        else if (activeObjectIdx == 5 && PlayerPrefs.GetInt("TotalEarning") >= vehiclesPrices[activeObjectIdx] && PlayerPrefs.GetInt("Vehicle6") == 0)
        {
            //Unlock vehicle 6
            PlayerPrefs.SetInt("TotalEarning", (PlayerPrefs.GetInt("TotalEarning") - vehiclesPrices[activeObjectIdx]));

            PlayerPrefs.SetInt("Vehicle6", 1);
            vehicleLockImage.SetActive(false);

        }
        else
        {
            isInsuff = true;
            insuficientCash.SetActive(true);
            iTween.PunchScale(insuficientCash, iTween.Hash("x", 1.5f, "y", 1.5f));
            // The notice stays up to 40 seconds of real time unless Escape closes it first.
            LeanTween.delayedCall(40f,OKFun).setIgnoreTimeScale(true);
        }



    }
    /// <summary>
    /// Rebuilds the buy/play panels from the saved ownership flag of the shown vehicle. Branches
    /// exist for indices 0 to 5; the last serves 4 and 5.
    /// </summary>
    void SetLocks()
    {
        // Each index i reads the flag Vehicle(i+1); an index above 5 matches no branch and leaves
        // the panels and isLocked unchanged.
        if (activeObjectIdx == 0)
        {
            if (PlayerPrefs.GetInt("Vehicle1") == 0)
            {
                buyBtn.gameObject.SetActive(true);
                isLocked = true;
                playButton.SetActive(false);
                vehicleLockImage.SetActive(true);
                owned.SetActive(false);
                // Every price tag is hidden first, so only the shown vehicle's tag ends up
                // visible.
                for(int i = 0; i < car_Price.Length; i++)
                {
                    car_Price[i].SetActive(false);
                }
                car_Price[activeObjectIdx].SetActive(true);
            }
            else
            {
                buyBtn.gameObject.SetActive(false);
                isLocked = false;
                playButton.SetActive(true);
                vehicleLockImage.SetActive(false);
                owned.SetActive(true);
                for (int i = 0; i < car_Price.Length; i++)
                {
                    car_Price[i].SetActive(false);
                }
                // Owned vehicles show no price; the loop has already hidden this tag too.
                car_Price[activeObjectIdx].SetActive(false);
            }
        }
        else if (activeObjectIdx == 1)
        {
            if (PlayerPrefs.GetInt("Vehicle2") == 0)
            {
                buyBtn.gameObject.SetActive(true);
                isLocked = true;
                playButton.SetActive(false);
                vehicleLockImage.SetActive(true);
                owned.SetActive(false);
                for (int i = 0; i < car_Price.Length; i++)
                {
                    car_Price[i].SetActive(false);
                }
                car_Price[activeObjectIdx].SetActive(true);

            }
            else
            {
                buyBtn.gameObject.SetActive(false);
                isLocked = false;
                playButton.SetActive(true);
                vehicleLockImage.SetActive(false);
                owned.SetActive(true);
                for (int i = 0; i < car_Price.Length; i++)
                {
                    car_Price[i].SetActive(false);
                }
                car_Price[activeObjectIdx].SetActive(false);
            }
        }
        else if (activeObjectIdx == 2)
        {
            if (PlayerPrefs.GetInt("Vehicle3") == 0)
            {
                buyBtn.gameObject.SetActive(true);
                isLocked = true;
                playButton.SetActive(false);
                vehicleLockImage.SetActive(true);
                owned.SetActive(false);
                for (int i = 0; i < car_Price.Length; i++)
                {
                    car_Price[i].SetActive(false);
                }
                car_Price[activeObjectIdx].SetActive(true);
            }
            else
            {
                buyBtn.gameObject.SetActive(false);
                isLocked = false;
                playButton.SetActive(true);
                vehicleLockImage.SetActive(false);
                owned.SetActive(true);
                for (int i = 0; i < car_Price.Length; i++)
                {
                    car_Price[i].SetActive(false);
                }
                car_Price[activeObjectIdx].SetActive(false);
            }
        }
        else if (activeObjectIdx == 3)
        {
            if (PlayerPrefs.GetInt("Vehicle4") == 0)
            {
                buyBtn.gameObject.SetActive(true);
                isLocked = true;
                playButton.SetActive(false);
                vehicleLockImage.SetActive(true);
                owned.SetActive(false);
                for (int i = 0; i < car_Price.Length; i++)
                {
                    car_Price[i].SetActive(false);
                }
                car_Price[activeObjectIdx].SetActive(true);
            }
            else
            {
                buyBtn.gameObject.SetActive(false);
                isLocked = false;
                playButton.SetActive(true);
                vehicleLockImage.SetActive(false);
                owned.SetActive(true);
                for (int i = 0; i < car_Price.Length; i++)
                {
                    car_Price[i].SetActive(false);
                }
                car_Price[activeObjectIdx].SetActive(false);
            }
        }
        else if (activeObjectIdx == 4 || activeObjectIdx == 5)
        {
            // The key is built from the index, so 4 reads Vehicle5 and 5 reads Vehicle6, the same
            // keys that UnlockVehicle writes.
            if (PlayerPrefs.GetInt("Vehicle" + (activeObjectIdx + 1)) == 0)
            {
                buyBtn.gameObject.SetActive(true);
                isLocked = true;
                playButton.SetActive(false);
                vehicleLockImage.SetActive(true);
                owned.SetActive(false);
                for (int i = 0; i < car_Price.Length; i++)
                {
                    car_Price[i].SetActive(false);
                }
                car_Price[activeObjectIdx].SetActive(true);
            }
            else
            {
                buyBtn.gameObject.SetActive(false);
                isLocked = false;
                playButton.SetActive(true);
                vehicleLockImage.SetActive(false);
                owned.SetActive(true);
                for (int i = 0; i < car_Price.Length; i++)
                {
                    car_Price[i].SetActive(false);
                }
                car_Price[activeObjectIdx].SetActive(false);
            }
        }
    }
}
