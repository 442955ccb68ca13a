using UnityEngine;

/// <summary>
/// This script basically give Vehicle info in inspector 
/// </summary>
[System.Serializable]
public class VehicleInfo  {

	public string name;
	public int price;
	public int stars;
	public int handling;
	public int control;
	public int fuel;
	public int speed;
	public int acceleration;

	/// <summary>
	/// This is for changin the default vehicle information to the selected vehicles
	/// </summary>

	public  void SetVehiclesDetails(VehicleInfo info){
		name=info.name;
		price=info.price;
		stars=info.stars;
		speed=info.speed;
		acceleration=info.acceleration;
		handling=info.handling;
		control=info.control;
		fuel=info.fuel;

	}

}
