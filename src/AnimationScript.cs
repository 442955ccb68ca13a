/*
 * On start, iTween moves this object locally toward value on the axis key, ping-ponging linearly
 * forever.
 */
using UnityEngine;

public class AnimationScript : MonoBehaviour
{

    public float value;
    public string axis;

    void Start()
    {
        iTween.MoveTo(gameObject, iTween.Hash(axis, value, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong, "islocal", true));
    }
}
