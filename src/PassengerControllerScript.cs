using UnityEngine;

/// <summary>
/// Moves the current passenger toward the back door after pick-up, then toward the "Hardle" target
/// after drop-off.
/// </summary>
public class PassengerControllerScript : MonoBehaviour {

	float speedofTranslation;
	public Transform passenger;

	string doortargetTagName;

	string destinationTargetTagName;

	[HideInInspector]
	public bool isVehicleArrive,isvehicleParked;

	public Animator m_animatorObj;

	[HideInInspector]
	public Transform targettowardsDoor;

	[HideInInspector]
	public Transform targettowardsHardle;

	public static PassengerControllerScript instance;

	public Vector3 temporaryPosition;

	// Use this for initialization
	void Start () {

		// Set in Start, so HoodScript calls that run earlier than this would find instance null.
		instance=this;


		//These are the tag names that will be sent to the passengers when they r in the vehicle

		speedofTranslation=2;
		doortargetTagName="Back Door";
		destinationTargetTagName="Hardle";

		// Scene objects tagged "Back Door" and "Hardle" must exist, or this throws on .transform.
		targettowardsDoor=GameObject.FindGameObjectWithTag(doortargetTagName).transform;
		targettowardsHardle=GameObject.FindGameObjectWithTag(destinationTargetTagName).transform;
		isVehicleArrive=false;
		isvehicleParked=false;

	}
	
	// Update is called once per frame
	void Update () {

		//if the passenger comes in the trigger zone than he SHOULD first go to the DOOR not the destination
		if(isVehicleArrive==true){

			m_animatorObj.SetBool ("IsParked", true);
			passenger.GetComponent<Rigidbody> ().isKinematic = false;


			Quaternion rotation = Quaternion.LookRotation(targettowardsDoor.position - passenger.transform.position);
			passenger.transform.rotation = Quaternion.Slerp(passenger.transform.rotation, rotation, Time.deltaTime * 6.0f);

			// Translates along the passenger's own forward axis, so the path follows the Slerped
			// facing.
			passenger.transform.Translate(0,0,Time.deltaTime*speedofTranslation);
		}

		//Passenger should be then heading towards destination
		else if(isvehicleParked==true){

			m_animatorObj.SetBool ("IsParked", true);

			passenger.gameObject.SetActive (true);

			Quaternion rotation = Quaternion.LookRotation(targettowardsHardle.position - passenger.transform.position);
			passenger.transform.rotation = Quaternion.Slerp(passenger.transform.rotation, rotation, Time.deltaTime * 6.0f);

			passenger.transform.Translate(0,0,Time.deltaTime*speedofTranslation);

			// Queued once per parking; DisableTarget clears isvehicleParked when it runs.
			if(!IsInvoking ("DisableTarget"))
				Invoke ("DisableTarget", 5f);
		}
	}

	//Disable the current passenger who arrives at the destination
	void DisableTarget(){
		m_animatorObj.SetBool ("IsParked", false);
		passenger.transform.localPosition = temporaryPosition;
		passenger.rotation = Quaternion.identity;
		passenger.GetComponent<Rigidbody> ().isKinematic = true;
		// Hides the parent parking point along with the passenger.
		passenger.parent.gameObject.SetActive (false);
		isvehicleParked = false;

	}
}
