using UnityEngine;
 
/// <summary>
/// Same damped follow as SmoothFollowCSharp, but the target is found by the Player tag rather than
/// set in the inspector.
/// </summary>
public class SmoothFollowCSharp1 : MonoBehaviour
{
 
	public Transform target;
	public GameObject tempObj;
	public float distance	    = 6.0f;
	public float height		    = 1.5f;
	public float heightDamping  = 2.0f;
	public float rotationDamping= 3.0f;
 
	[AddComponentMenu("Camera-Control/Smooth Follow")]
	void Start()
    {
		// An object tagged Player must exist when Start runs; otherwise this returns null and
		// reading .gameObject throws.
		tempObj = GameObject.FindGameObjectWithTag("Player").gameObject;
    }
	void  LateUpdate (){
		// Early out if we don't have a target
		target = tempObj.transform;
		// target is read from tempObj every frame before this check, so tempObj must stay set.
		if (!target)
			return;
 
		// Calculate the current rotation angles
		float wantedRotationAngle  = target.eulerAngles.y;  // Y Rotation
		float wantedHeight		   = target.position.y + height; // Y Height
 
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight 	   = transform.position.y;
 
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
 
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
 
 
		// Convert the angle into a rotation
		Quaternion  currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
 
		// Start from the target's position
		transform.position = target.position;
 
		//	Now, set the camera position on the x-axis, z-axis to something we want
		transform.position -= (currentRotation * Vector3.forward) * distance;
		
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		
		transform.LookAt(target);
	}//	End of LateUpdate
}
