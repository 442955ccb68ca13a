// Stand-in for the EZ Camera Shake package: a small working replacement written from this game's one
// call. The shaker sits on the camera and shakes the transform it is on.
using System;
using UnityEngine;

namespace EZCameraShake
{
	public class CameraShaker : MonoBehaviour
	{
		public static CameraShaker Instance;

		float magnitude, roughness, fadeIn, length, passed;
		Vector3 offset;

		void Awake() { Instance = this; }

		/// <summary>
		/// Shakes by up to magnitude, roughness times a second, growing over fadeInTime and dying
		/// over fadeOutTime; then the transform is left where it was.
		/// </summary>
		public void ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
		{
			Console.WriteLine($"CameraShaker shakes {name} for {fadeInTime + fadeOutTime} s");
			this.magnitude = magnitude;
			this.roughness = roughness;
			fadeIn = fadeInTime;
			length = fadeInTime + fadeOutTime;
			passed = 0;
		}

		void Update()
		{
			if (passed >= length)
				return;
			passed = Math.Min(passed + Time.deltaTime, length);
			float strength = magnitude * (passed < fadeIn ? passed / fadeIn : (length - passed) / (length - fadeIn));
			Vector3 next = new Vector3(Mathf.Sin(passed * roughness), Mathf.Sin(passed * roughness * 1.7f + 1), 0) * strength;
			transform.localPosition = transform.localPosition - offset + next;
			offset = next;
		}
	}
}
