using UnityEngine;
 
/// <summary>
/// Runs in LateUpdate so the camera moves after the target has moved this frame.
/// </summary>
public class SmoothFollowCSharp : MonoBehaviour
{
 
	public Transform target;
	public float distance	    = 6.0f;
	public float height		    = 1.5f;
	public float heightDamping  = 2.0f;
	public float rotationDamping= 3.0f;
 
	[AddComponentMenu("Camera-Control/Smooth Follow")]
	
	void  LateUpdate (){
		// Early out if we don't have a target
		if (!target)
			return;
 
		// Calculate the current rotation angles
		float wantedRotationAngle  = target.eulerAngles.y;  // Y Rotation
		// With rotationDamping 3 at 60 fps, each frame closes about 5% of the remaining angle gap.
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
		
		// Height is written after the offset, so x and z follow the damped angle while y lags on
		// its own damping.
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		
		transform.LookAt(target);
	}//	End of LateUpdate
}
