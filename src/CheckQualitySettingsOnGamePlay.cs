/*
 * Applies the saved player settings to the scene once at start. It turns the sound and music
 * AudioSources on or off and sets the directional light's shadow mode. It also exposes itself
 * through a static instance.
 */
using UnityEngine;

public class CheckQualitySettingsOnGamePlay : MonoBehaviour
{
    public static CheckQualitySettingsOnGamePlay instance;
    public Light directionalLight;
    public GameObject soundSource;
    public GameObject musicSource;
    void Start()
    {
        instance = this;
        CheckSettings();
    }

    private void CheckSettings()
    {
        // A stored 0, or a missing key, means enabled; any other value disables the source.
        if (PlayerPrefs.GetInt("Sound", 0) == 0)
        {
            soundSource.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            soundSource.GetComponent<AudioSource>().enabled = false;
        }
        if (PlayerPrefs.GetInt("Music", 0) == 0)
        {
            musicSource.GetComponent<AudioSource>().enabled = true;
        }
        else
        {
            musicSource.GetComponent<AudioSource>().enabled = false;
        }


        if (PlayerPrefs.GetInt("Quality", 0) == 0)
        {

        }
        else
        if (PlayerPrefs.GetInt("Quality", 0) == 1)
        {

        }
        else
          if (PlayerPrefs.GetInt("Quality", 0) == 2)
        {

        }

        // Graphics 0 gives soft shadows and 1 gives none; any other value leaves the light as it
        // was set in the scene.
        if (PlayerPrefs.GetInt("Graphics", 0) == 0)
        {
            directionalLight.shadows = LightShadows.Soft;
        }
        else
        if (PlayerPrefs.GetInt("Graphics", 0) == 1)
        {
            directionalLight.shadows = LightShadows.None;

        }


    }


}
