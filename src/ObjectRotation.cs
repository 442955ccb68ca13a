/*
 * Spins this object every frame about each enabled local axis at speed degrees per second, scaled
 * by frame time.
 */
using UnityEngine;

public class ObjectRotation : MonoBehaviour
{
    public float speed;
    public bool x;
    public bool y;
    public bool z;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The flags are independent, so enabling several applies one rotation step per enabled
        // axis each frame.
        if (x)
            transform.Rotate(new Vector3(speed * Time.deltaTime,
                                            0,
                                            0));
        if (y)
            transform.Rotate(new Vector3(0,
                                            speed * Time.deltaTime,
                                            0));
        if (z)
            transform.Rotate(new Vector3(0,
                                            0,
                                            speed * Time.deltaTime));
    }
}
