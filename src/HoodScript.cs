/*
 * Runs one level of the passenger-pickup loop: it cycles info messages, offers a phone call, and
 * when the call is accepted it activates a random parking point's passenger and starts a
 * 100-second pick-up countdown. Update calls gameCalculation every frame. That method counts down
 * the pick-up timer while isCallDone is set and the drop-off timer while picDone is set. On either
 * timeout it resets the point, slides a banner in and out, and queues DisplayMessages and
 * StartCall again. picDone, passengerTime and endPosition are only read here, while endPosition or
 * gameOver send the player to the Game Over scene with results stored in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HoodScript : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, which runs before any Start, so other scripts can use it from their Start
	/// onward.
	/// </summary>
	public static HoodScript instance;

	public GameObject pauseMenu,loading,dollarSign,noVideo,freeCashDialogue,
	exitpanel,phoneCallSource,chalanPrice,goodJob,gameComplete,gameFailed,
	controls,passengermissed,passengerlost;

	public Button phoneButton,callYesButton,
	callNoButton;

	public Text timeText,passengerDropTime,passengerEarning;

	public AudioClip buttonclick,screemEffect,dollarEffect,hornEffect;

	/// <summary>
	/// Entry 0 is the opening line typed in Start, and DisplayMessages cycles through the rest, so
	/// the array must not be empty.
	/// </summary>
	public string[] messages;

	/// <summary>
	/// Entry 0 is typed when the phone is answered and entry 1 when the job is accepted, so at
	/// least two entries are needed.
	/// </summary>
	public string[] callmessages;

	public Typing infomessages;

	[HideInInspector]
	public int totalPassengers;

	[HideInInspector]
	public float levelTime,passengerTime;

	[HideInInspector]
	public bool isPause,gameOver,endPosition,picDone,isCallDone;

	[HideInInspector]
	public float mytime;
	[HideInInspector]
	public float timeBarValue;

	[HideInInspector]
	public float totalTime;

	System.TimeSpan remainTime;

	[HideInInspector]
	public int earning;
	float amount;

	private RayCastControllerScript raycastObj;

	private GameManager gameManagerObj;

	public AudioSource timeWarning,source;

	bool isExit;

	int messagesCounter;

	[HideInInspector]
	public int randomNum;

	[HideInInspector]
	public Vector3 temporaryPosition;
	/// <summary>
	/// Index of the clip Radio last started. It steps from 0 to 3 and then wraps back to 0.
	/// </summary>
	int radioCounter;
	public AudioClip[] clips;

	//Initializing the singleton and setting the playerpres
	void Awake(){
		instance=this;
		// Earning starts at 100 on every level load. gameCalculation shows it each frame and a
		// crash sets it to 0.
		PlayerPrefs.SetInt("Earning",100);
	}
	// Use this for initialization
	void Start () {


		messagesCounter=0;
		infomessages.Typer(messages[messagesCounter],0.25f);

		//These lines is for setting the time that will be display to the player
		remainTime=System.TimeSpan.FromSeconds(mytime);

		//For setting the game audio if it is turned off so that it will replay everythin
		AudioListener.volume=1;

		//Initializing the variables so that it is accessible
		gameManagerObj=FindObjectOfType<GameManager>();
		raycastObj=FindObjectOfType<RayCastControllerScript>();

		//For Lean Tween Problem
		Time.timeScale=1;

		//Assigning the variables
		totalTime=mytime;
		timeBarValue=1;

		// The first message change comes after 5 s and the first phone offer after 7 s.
		// ReceiveCall and both timeouts queue these same invokes again to restart the cycle.
		Invoke("DisplayMessages",5f);

		Invoke("StartCall",7f);

		isCallDone=false;
		radioCounter=0;

		//This is for setting the Gamepad control for the mobile platforms
		if(Application.platform==RuntimePlatform.Android || Application.platform==RuntimePlatform.IPhonePlayer){
			// Only Android and iOS builds switch the vehicle controller to mobile controls, and
			// other platforms keep their current setting.
			RCC_Settings.Instance.controllerType=RCC_Settings.ControllerType.Mobile;
		}

	}

	/// <summary>
	/// Advances to the next message and wraps to index 1, not 0, so the opening message is shown
	/// only once (to 0 when there is only one). With 4 messages the order is 0,1,2,3,1,2,3...
	/// </summary>
	void DisplayMessages(){
		messagesCounter++;
		if(messagesCounter<messages.Length){
			infomessages.Typer(messages[messagesCounter],0.25f);
		}else{
			messagesCounter=messages.Length>1?1:0;
			infomessages.Typer(messages[messagesCounter],0.25f);
		}
	}

	/// <summary>
	/// Runs 5 s after a call is accepted. It hides the yes/no buttons and makes them interactable
	/// again so the next call shows them clickable.
	/// </summary>
	void CallDone(){
		callYesButton.gameObject.SetActive(false);
		callNoButton.gameObject.SetActive(false);
		callYesButton.interactable=true;
		callNoButton.interactable=true;
	}

	/// <summary>
	/// Offers a call by enabling the phone button, its pulse effect, its first child and the
	/// ringing object, which stay on until ReceiveCall(1) turns them off.
	/// </summary>
	public void StartCall(){
		phoneButton.interactable=true;
		phoneCallSource.SetActive(true);
		phoneButton.GetComponent<BubbleFast>().enabled=true;
		phoneButton.transform.GetChild(0).gameObject.SetActive(true);
	}

	/// <summary>
	/// Handles the phone buttons by code: 1 answers the ringing phone and shows the yes/no choice,
	/// 2 accepts the job and spawns a passenger, and 3 declines and restarts the message and call
	/// cycle. Any other value does nothing.
	/// </summary>
	public void ReceiveCall(int num){
		if(num==1){
			// Stops the message cycle so it cannot overwrite the call text, and cases 2 and 3
			// queue it again later.
			CancelInvoke("DisplayMessages");
			// This typing is immediately replaced by the call message typed below.
			infomessages.Typer(messages[messagesCounter],0.25f);
			phoneButton.transform.GetChild(0).gameObject.SetActive (false);
			phoneButton.interactable=false;
			phoneButton.GetComponent<BubbleFast>().enabled=false;
			callYesButton.gameObject.SetActive(true);
			callNoButton.gameObject.SetActive(true);
			infomessages.Typer(callmessages[0],0.25f);
			phoneCallSource.SetActive(false);
			// Cancels any pending StartCall so the phone cannot ring again while this call is
			// open.
			CancelInvoke("StartCall");
		}else if(num==3){
			Invoke("DisplayMessages",1f);
			Invoke("StartCall",10f);
			callYesButton.gameObject.SetActive(false);
			callNoButton.gameObject.SetActive(false);
		}else if(num==2){
			infomessages.Typer(callmessages[1],0.25f);
			callYesButton.interactable=false;
			callNoButton.interactable=false;
			isCallDone=true;

			// Each accepted call allows 100 s to reach the passenger, and gameCalculation counts
			// this down while isCallDone is true.
			mytime=100f;
			// childPassengers records the points already used. While some points are still unused,
			// the new point is drawn only from those.
			if(gameManagerObj.childPassengers.Count!=gameManagerObj.parkingPoints.Count){

				// Random.Range with ints excludes the upper bound, so the index runs from 0 to
				// Count-1.
				randomNum=UnityEngine.Random.Range(0,gameManagerObj.parkingPoints.Count);
				// Draws again until the point is not in childPassengers; one exists, since the list
				// is shorter than parkingPoints here.
				while(gameManagerObj.childPassengers.Contains(gameManagerObj.parkingPoints[randomNum])){
					randomNum=UnityEngine.Random.Range(0,gameManagerObj.parkingPoints.Count);
				}
				gameManagerObj.childPassengers.Add(gameManagerObj.parkingPoints[randomNum]);
				gameManagerObj.parkingPoints[randomNum].SetActive(true);
			}else{
				// Every point has been used, so the record is cleared and any point can be drawn.
				// For example, with 3 points all used the list empties and the index is drawn from
				// 0 to 2.
				gameManagerObj.childPassengers.Clear();
				randomNum=UnityEngine.Random.Range(0,gameManagerObj.parkingPoints.Count);
				gameManagerObj.childPassengers.Add(gameManagerObj.parkingPoints[randomNum]);
				gameManagerObj.parkingPoints[randomNum].SetActive(true);

			}
			// Child 1 of the parking point is used as the passenger, and that passenger's first
			// child holds the Animator assigned below.
			gameManagerObj.parkingPoints[randomNum].transform.GetChild(1).gameObject.SetActive(true);

			PassengerControllerScript.instance.passenger=gameManagerObj.parkingPoints[randomNum].transform.GetChild(1).transform;
			// The passenger's local start position is stored so PassengerControllerScript can put
			// it back after the drop-off.
			PassengerControllerScript.instance.temporaryPosition=PassengerControllerScript.instance.passenger.localPosition;
			PassengerControllerScript.instance.passenger.rotation=Quaternion.identity;

			PassengerControllerScript.instance.m_animatorObj=PassengerControllerScript.instance.passenger.GetChild(0).GetComponent<Animator>();

			// The locked buttons stay on screen for 5 s, and the message cycle resumes half a
			// second after that.
			Invoke("CallDone",5f);
			Invoke("DisplayMessages",5.5f);
		}
	}


	// Update is called once per frame
	void Update () {
		// The timers run before the Escape handling, so a frame that sees endPosition or gameOver
		// loads Game Over regardless of input.
		gameCalculation();

		//This is for the menu panel in the game
		if(Input.GetKeyDown(KeyCode.Escape) && !isPause && !isExit){
			ClickFun();
			Time.timeScale=0.001f;
			exitpanel.SetActive(true);
			isExit=true;
		}
		else if(Input.GetKeyDown(KeyCode.Escape) && isPause ){
			ClickFun();
			ResumeFun();
		}
		else if(Input.GetKeyDown(KeyCode.Escape) && isExit ){
			ClickFun();
			Time.timeScale=1;
			exitpanel.SetActive(false);
			isExit=false;
		}


	}

	/// <summary>
	/// Slides the missed banner off to x -2000, 2 s after gameCalculation slid it in. Ignoring time
	/// scale lets it move even while the game is slowed.
	/// </summary>
	public void Goaway(){

		CancelInvoke ("Goaway");
		LeanTween.move (passengermissed.GetComponent<RectTransform> (), new Vector3 (-2000, 0, 0), 1f).setEaseSpring().setIgnoreTimeScale(true);
	}
	public void Goaway1(){
		CancelInvoke ("Goaway1");

		LeanTween.move (passengerlost.GetComponent<RectTransform> (), new Vector3 (-2000, 0, 0), 1f).setEaseSpring().setIgnoreTimeScale(true);

	}
	//This is used to activate the gameover condition
	void GameOverFun(){
		// Setting gameOver makes the next gameCalculation load the Game Over scene as a crash.
		CancelInvoke("GameOverFun");
		gameOver=true;
	}

	//Hides the notice shown when there is no internet
	void WaitNONet(){
		noVideo.SetActive(false);
	}

	//This is for watching video after game over
	public void WatchAd(){
		// With no connection it shows the notice for 2 s. Otherwise it requests the reward ad,
		// closes both dialogs and restores normal time.
		if(Application.internetReachability == NetworkReachability.NotReachable){
			noVideo.SetActive(true);
			LeanTween.delayedCall(2f,WaitNONet);
		}else{
			AdsLoader.instance.FreeCash();
			noVideo.SetActive(false);
			freeCashDialogue.SetActive(false);
			Time.timeScale=1;
		}
	}

	//If Not interested then end the game
	public void WatchNotNow(){
		// Ends the level as a crash on the next frame, which also sets Earning to zero.
		gameOver=true;
	}

	//This is the main logic for the game
	public void gameCalculation(){
		// Both countdowns freeze while paused, but the end-of-level checks below still run.
		if(!isPause){

			passengerEarning.text="$ "+PlayerPrefs.GetInt("Earning");

			if(picDone){
				passengerTime-=Time.deltaTime;
				// For example, a passengerTime of 12.4 shows as 12. Below 11 the text turns red
				// and pulses, and at 0 the passenger is lost.
				passengerDropTime.text=(int)passengerTime+" sec to Drop";


				if(passengerTime<11){
					passengerDropTime.GetComponent<bubbleEffect>().enabled=true;
					passengerDropTime.color=Color.red;
					if(passengerTime<=0){
						MakeDecisionOnPassengerMissed();

						Invoke("DisplayMessages",1f);
						Invoke("StartCall",10f);
						// Clearing picDone stops this branch, so the timeout runs only once.
						picDone=false;
						callYesButton.gameObject.SetActive(false);
						callNoButton.gameObject.SetActive(false);
						LeanTween.move (passengerlost.GetComponent<RectTransform> (), Vector3.zero, 1f).setEaseSpring().setIgnoreTimeScale(true);
						Invoke("Goaway1",2f);
					}
				}


			}
			if(isCallDone){

				mytime-=Time.deltaTime;
				timeText.text=(int)mytime+" sec to Pick";

				if(mytime<11){
					timeText.GetComponent<bubbleEffect>().enabled=true;
					timeText.color=Color.red;
					if(mytime<=0){
						// Stops the pulse tween using the id held on bubbleEffect.instance before
						// disabling the component.
						LeanTween.cancel(bubbleEffect.instance.id);
						timeText.GetComponent<bubbleEffect>().enabled=false;

						// Deactivates the point, turns its child 0 on and child 2 off. This is the
						// same reset MakeDecisionOnPassengerMissed applies on a drop-off timeout.
						gameManagerObj.parkingPoints[randomNum].SetActive(false);
						gameManagerObj.parkingPoints[randomNum].transform.GetChild(0).gameObject.SetActive(true);
						gameManagerObj.parkingPoints[randomNum].transform.GetChild(2).gameObject.SetActive(false);

						timeText.color=Color.white;
						timeText.text="00:00 sec";

						Invoke("DisplayMessages",1f);
						Invoke("StartCall",10f);
						callYesButton.gameObject.SetActive(false);
						callNoButton.gameObject.SetActive(false);
						// Clearing isCallDone stops the countdown, so this timeout runs only once.
						isCallDone=false;
						LeanTween.move (passengermissed.GetComponent<RectTransform> (), Vector3.zero, 1f).setEaseSpring().setIgnoreTimeScale(true);
						Invoke("Goaway",2f);
					}
				}


			}

		}
		// endPosition counts only while gameOver is false. Both branches save the remaining
		// pick-up seconds as "Time" and a result tag as "GameOver" before loading the scene.
		if(endPosition && !gameOver){


			PlayerPrefs.SetInt("Time",(int)mytime);
			PlayerPrefs.SetString("GameOver","LevelComplete");
			SceneManager.LoadScene("Game Over");
		}
		if(gameOver){
			// A crash discards the earnings for the level.
			PlayerPrefs.SetInt ("Earning", 0);
			PlayerPrefs.SetInt("Time",(int)mytime);
			PlayerPrefs.SetString("GameOver","Crash");
			SceneManager.LoadScene("Game Over");
		}

	}

	/// <summary>
	/// Resets the active point after a drop-off timeout and returns the drop timer text to white,
	/// unanimated and zeroed.
	/// </summary>
	void MakeDecisionOnPassengerMissed(){
		gameManagerObj.parkingPoints[randomNum].gameObject.SetActive(false);
		gameManagerObj.parkingPoints[randomNum].transform.GetChild(0).gameObject.SetActive(true);
		gameManagerObj.parkingPoints[randomNum].transform.GetChild(2).gameObject.SetActive(false);
		LeanTween.cancel(bubbleEffect.instance.id);
		passengerDropTime.GetComponent<bubbleEffect>().enabled=false;
		passengerDropTime.color=Color.white;
		passengerDropTime.text="00:00 sec";
	}

	//Pause menu for the game
	public void pauseFunction(){
		ClickFun();
		// Slows scaled time and sets isPause, so gameCalculation freezes both countdowns while the
		// menu is open.
		Time.timeScale=0.001f;
		isPause=true;
		pauseMenu.SetActive(true);
		Camera.main.GetComponent<AudioSource>().mute=true;
		AdsLoader.instance.PauseMenu_Ads();
	}
	//Menu Button for going back to main Menu
	public void MenuFun(){
		ClickFun();
		loading.SetActive(true);
		bl_SceneLoader._instance.LoadLevel ("MainMenu");
		AdsLoader.instance.PauseMenuHome_Ads();
	}
	//Restart the level
	public void RestartFun(){
		ClickFun();
		// Normal time is restored first because the reload waits with WaitForSeconds, which uses
		// scaled time. At 0.001 the 2 s wait would take about 2000 real seconds.
		Time.timeScale=1;
		loading.SetActive(true);
		StartCoroutine(waitforLevelLoad());
		AdsLoader.instance.PauseMenuRestart_Ads();
	}
	//Resume the level
	public void ResumeFun(){
		ClickFun();
		Time.timeScale=1;
		pauseMenu.SetActive(false);
		// A Sound preference of 0, which is also the default, unmutes the camera's music, and any
		// other value keeps it muted.
		if(PlayerPrefs.GetInt("Sound",0)==0){
			Camera.main.GetComponent<AudioSource>().mute=false;
		}else{
			Camera.main.GetComponent<AudioSource>().mute=true;
		}
		AudioListener.volume=1;
		isPause=false;
	}

	//Reloads the current level after a short delay
	IEnumerator waitforLevelLoad(){

		// Waits 2 s of scaled time and then reloads the active scene by its build index.
		yield return new WaitForSeconds (2f);
		SceneManager.LoadScene (SceneManager.GetActiveScene().buildIndex);
		StopCoroutine(waitforLevelLoad());

	}

	/// <summary>
	/// Each call moves to the next clip and plays it on the main camera's AudioSource, in the order
	/// 1, 2, 3, 0, 1. This needs at least four clips.
	/// </summary>
	public void Radio(){
		if(radioCounter==0){
			radioCounter++;
			Camera.main.GetComponent<AudioSource>().clip=clips[radioCounter];
			Camera.main.GetComponent<AudioSource>().Play();
		}else if(radioCounter==1){
			radioCounter++;
			Camera.main.GetComponent<AudioSource>().clip=clips[radioCounter];
			Camera.main.GetComponent<AudioSource>().Play();
		}else if(radioCounter==2){
			radioCounter++;
			Camera.main.GetComponent<AudioSource>().clip=clips[radioCounter];
			Camera.main.GetComponent<AudioSource>().Play();
		}else if(radioCounter==3){
			radioCounter=0;
			Camera.main.GetComponent<AudioSource>().clip=clips[radioCounter];
			Camera.main.GetComponent<AudioSource>().Play();
		}

	}

	void DisableCurrentChild(){
		gameManagerObj.childPassengers[gameManagerObj.tempNum].SetActive(true);
	}

	public void HornFun(){
		source.PlayOneShot (hornEffect);
	}
	public void DollarFun(){
		source.PlayOneShot (dollarEffect);
	}
	/// <summary>
	/// PlayOneShot lets overlapping click, horn and dollar sounds play together without cutting
	/// each other off.
	/// </summary>
	public void ClickFun(){
		source.PlayOneShot (buttonclick);
	}

	/// <summary>
	/// Restores the drop timer text's colour and scale and stops any iTween animation on it.
	/// </summary>
	public void ResetPassengerTimeText(){
		passengerDropTime.color=Color.white;
		passengerDropTime.transform.localScale=Vector3.one;
		iTween.Stop(passengerDropTime.gameObject);
	}

	void Wait(){
		gameOver=true;
	}

	/// <summary>
	/// Confirms the exit panel and loads the Garage scene through bl_SceneLoader.
	/// </summary>
	public void Yes(){
		ClickFun();
		AdsLoader.instance.MainMenuStart_Ads();
		bl_SceneLoader._instance.LoadLevel("Garage");
	}
	public void No(){
		ClickFun();
		// Does the same as the third Escape branch in Update: it closes the exit panel and
		// restores normal time.
		Time.timeScale=1;
		exitpanel.SetActive(false);
		isExit=false;
	}

}
