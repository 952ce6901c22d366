/*
 * Tilts the object from the accelerometer, easing each frame toward a target pitch with a fixed
 * yaw of offset. The orientation sign is chosen once in Start: 1 for LandscapeRight, otherwise -1.
 */
using UnityEngine;

public class FixedBubbleController : MonoBehaviour {
    float smooth = 0.05f;
    private int orientation;
    public int offset;
    public int limit;

	void Start ()
    {
        orientation = -1;

        if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
        {
            orientation = -1;
        }
        else if(Input.deviceOrientation == DeviceOrientation.LandscapeRight)
        {
            orientation = 1;
        }
    }
	
	void Update ()
    {
        // For example, with orientation 1, acceleration.x 0.5 and z negative: (90 - 45) * -1 * -1
        // = 45, then clamped to ±limit.
        float x = ((90 - ((orientation) * ((Input.acceleration.x) * 90))) * (-1) * Mathf.Sign(Input.acceleration.z));


        if (x > limit )
        {
            x = limit;
        }
        if (x < -limit)
        {
            x = -limit;  
        }

        Vector3 quatVector = new Vector3(x, offset, 0);
        Quaternion newRot = Quaternion.Euler(quatVector);
        transform.rotation = Quaternion.Lerp(transform.rotation, newRot, smooth);
	}


}
