using UnityEngine;


//This is the trigger wherre the passengers comes in
public class PassengerEntrance : MonoBehaviour {

	/// <summary>
	/// When the passenger reaches the door they are hidden, which also stops the walk toward the
	/// door.
	/// </summary>
	private void OnTriggerEnter(Collider other) {
		
		if(other.tag=="Back Door"){
			PassengerControllerScript.instance.passenger.transform.gameObject.SetActive(false);
			PassengerControllerScript.instance.isVehicleArrive=false;

		}
	}
}
