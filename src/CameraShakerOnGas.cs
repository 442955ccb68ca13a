/*
 * Shakes the camera once while this UI element is held down; the pointer handlers set pressing,
 * and Update checks it every frame.
 */
using UnityEngine;

using UnityEngine.EventSystems;

public class CameraShakerOnGas : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
    public bool pressing;
	// Use this for initialization
	void Start () {
        PlayerPrefs.SetInt("Shaker", 0);
    }

   

    
	// Update is called once per frame
	void Update () {
        if (pressing)
        {
            // The saved Shaker flag, cleared in Start and set right after the shake, limits
            // shaking to the first press after the scene starts.
            if(PlayerPrefs.GetInt("Shaker", 0) == 0)
            {
                EZCameraShake.CameraShaker.Instance.ShakeOnce(.5f, 30, .5f, 2f);
                PlayerPrefs.SetInt("Shaker", 1);
            }
            
        }

    }
    public void OnPointerDown(PointerEventData eventData)
    {

        pressing = true;

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        pressing = false;
    }
   
}
