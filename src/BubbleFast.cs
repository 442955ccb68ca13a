using UnityEngine;

/// <summary>
/// Pulses this object's scale while enabled, to draw the eye to a button; disabling it puts the scale
/// back.
/// </summary>
public class BubbleFast : MonoBehaviour
{
    Vector3 restScale;
    float pulseTime;

    void OnEnable()
    {
        restScale = transform.localScale;
        pulseTime = 0;
    }

    void Update()
    {
        pulseTime += Time.deltaTime;
        transform.localScale = restScale * (1 + 0.1f * Mathf.Sin(pulseTime * 8));
    }

    void OnDisable()
    {
        transform.localScale = restScale;
    }
}
