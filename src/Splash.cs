using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Splash : MonoBehaviour
{
    // Start is called before the first frame update
  IEnumerator Start()
    {
        // Yields briefly so the load starts after Start's first frame rather than inside it.
        yield return new WaitForSeconds(0.01f);
        bl_SceneLoader._instance.LoadLevel("MainMenu");
    }
}
