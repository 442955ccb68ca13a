using UnityEngine;

/// <summary>
/// The driving level's ray cast controller; HoodScript looks it up and calls nothing of it yet.
/// </summary>
public class RayCastControllerScript : MonoBehaviour
{
}
