/*
 * Eases this camera's position and rotation toward the parent's child at index num, which OnNext
 * and OnPrevious step and clamp to the child range, resetting t so each blend restarts.
 */
using UnityEngine;

public class CamLerp : MonoBehaviour
{
    public Transform parent;
    public float t;
    int num =0;
    float time2reach = 5;
    // Update is called once per frame
    void Update()
    {
         // t grows by 1 every 5 seconds, which at 60 fps is about 0.0033 a frame.
         t = t + Time.deltaTime / time2reach;
        transform.position=Vector3.Slerp(transform.position, parent.GetChild(num).transform.position, t);
        transform.rotation = Quaternion.Slerp(transform.rotation, parent.GetChild(num).transform.rotation, t);
    }

    Transform GetNextPosition()
    {
        if (num >= parent.childCount-1)
        {
            num = 0;
        }

        t = 0;
        return parent.GetChild(num).transform;
    }

    public void OnNext()
    {
        num++;
        t = 0;
        if (num >= parent.childCount-1)
        {
            num = parent.childCount-1;
        }
    }

    public void OnPrevious()
    {
        num--;
        t = 0;
        if (num <= 0)
        {
            num = 0;
        }
    }
}
