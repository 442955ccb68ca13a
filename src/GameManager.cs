/*
 * Sets up a level scene. Awake collects the children of the spawn and parking holders into lists
 * and hides every parking point. It then activates the vehicle picked by the saved Vehicle index
 * and places it at the spawn point for the saved Level. The static instance lets other scripts
 * reach these lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{
    public GameObject parkingPoint, spawnPoint;
    public GameObject[] vehicles;
    [HideInInspector]
    public GameObject Vehicle;
    [HideInInspector]
    public int tempNum;
    int levelpref;
    GameObject currentLevel;
    [HideInInspector]
    public GameObject doorsHolder;
    [HideInInspector]
    public List<GameObject> childPassengers = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> parkingPoints = new List<GameObject>();
    List<GameObject> spawnPoints = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> doors = new List<GameObject>();
    public int[] missionAchivement;
    public Sprite[] headLights;

    public static GameManager instance;

   
    void Awake()
    {
        
        instance = this;
        levelpref = PlayerPrefs.GetInt("Level");
      
        for (int i = 0; i < spawnPoint.transform.childCount; i++)
        {
            spawnPoints.Add(spawnPoint.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < parkingPoint.transform.childCount; i++)
        {
            parkingPoints.Add(parkingPoint.transform.GetChild(i).gameObject);
            // Index i matches the element just added, because the list starts empty.
            parkingPoints[i].SetActive(false);
        }
        Vehicle = vehicles[PlayerPrefs.GetInt("Vehicle")];
        Vehicle.gameObject.SetActive(true);
        // Saved levels count from 1, so Level 3 uses spawnPoints[2]; the saved Level must be
        // between 1 and the number of spawn children.
        Vehicle.transform.position = spawnPoints[levelpref - 1].transform.position;
        Vehicle.transform.rotation = spawnPoints[levelpref - 1].transform.rotation;
    }

}
