using UnityEngine;

/// <summary>
/// Pulses a timer label through a LeanTween scale tween while enabled. id is that tween's, and the
/// last enabled effect is the instance, so HoodScript can cancel the pulse.
/// </summary>
public class bubbleEffect : MonoBehaviour
{
    public static bubbleEffect instance;
    public int id;
    Vector3 restScale;

    void OnEnable()
    {
        instance = this;
        restScale = transform.localScale;
        id = LeanTween.scale(gameObject, restScale * 1.2f, 0.3f).setLoopPingPong().id;
    }

    void OnDisable()
    {
        LeanTween.cancel(id);
        transform.localScale = restScale;
    }
}
