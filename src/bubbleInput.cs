/*
 * Rotates the camera object in one of three modes, picked each frame from globalController. In
 * touch mode, pitch follows the accelerometer, a single touch at the left or right edge turns yaw,
 * and arrow textures are drawn. The other two modes ease toward SensorHelper's rotation, either
 * directly or reversed. A two-finger pinch changes the camera field of view within limits. Start
 * must find the GUIController and globalController before Update uses them.
 */
using UnityEngine;

public class bubbleInput : MonoBehaviour
{
    float smooth = 2.8f;
    private bool compassInteraction = true;
    /// <summary>
    /// Finger distance from the last frame with two touches; it is the baseline for the next pinch
    /// step.
    /// </summary>
    private float lastf0f1Dist;
    private bool interactionIsActive = true;
    /// <summary>
    /// Field-of-view bounds in degrees; a smaller value means zoomed in.
    /// </summary>
    public int limitZoomIn = 59;
    public int limitZoomOut = 80;

    public float zoomNearLimit = 6;
    public float zoomScreenToWorldRatio = 3;
    public float zoomFarLimit = 1;

    private float distWeight;
    private float zoomDistance;
    private int orientation;
    public int offset;
    private globalController gl;
    private bool frecceGUI;
    private GUIController guic;

    void Start ()
    {
        guic = (GUIController)FindObjectOfType(typeof(GUIController));
        // -1 is the default for LandscapeLeft and any other orientation; 1 flips the tilt
        // direction for LandscapeRight.
        orientation = -1;

        if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
        {
            orientation = -1;
        }
        else if(Input.deviceOrientation == DeviceOrientation.LandscapeRight)
        {
            orientation = 1;
        }

        gl = (globalController)FindObjectOfType(typeof(globalController));
        SensorHelper.ActivateRotation();
    }

    void Update()
    {

        if (compassInteraction)
        {
            if (gl.getPreferTouch())
            {
                frecceGUI = true;
                float yaw = gameObject.transform.rotation.eulerAngles.y;
                // For example, with orientation 1, acceleration.x 0.5 and z negative: (90 - 45) *
                // -1 * -1 = 45 degrees of pitch.
                float pitch = ((90 - (orientation * ((Input.acceleration.x) * 90)) ) * (-1)* Mathf.Sign(Input.acceleration.z));
                Vector3 quaterVector = new Vector3(pitch, yaw, 0);
                Quaternion newRot = Quaternion.Euler(quaterVector);
                // Multiplying by Time.deltaTime makes the easing per second; at 60 fps the factor
                // is about 0.047.
                transform.rotation = Quaternion.Lerp(transform.rotation, newRot, Time.deltaTime * smooth);

                if (Input.touchCount == 1)
                {
                    int touchX = (int) Input.GetTouch(0).position.x;
                    int touchY = (int) Input.GetTouch(0).position.y;

                    // Each side band is a fifth of the screen width, and touch y counts from the
                    // bottom, so the lowest eighth is ignored.
                    int rightLimit = Screen.width - (Screen.width/5);
                   
                    if (touchX > rightLimit || touchX < (Screen.width / 5))
                    {
                        if (touchY > Screen.height / 8)
                        {
                            // Maps x to -1..1. For example, on a 1024-wide screen x=1000 gives
                            // about 0.95, turning about 1.9 degrees this frame; the left band
                            // turns the other way.
                            float turn = (float) touchX/((float) Screen.width/2) - 1;
                            gameObject.transform.Rotate(new Vector3(0, turn*2, 0));
                        }
                    }
                }

            }
            else if (gl.getGyroReverse())
            {
                frecceGUI = false;
                // Reversed mode negates pitch, subtracts 180 and adds 90 to roll, easing 0.2 of
                // the way each frame.
                transform.rotation = Quaternion.Lerp(transform.rotation,
                   Quaternion.Euler(new Vector3(-SensorHelper.rotation.eulerAngles.x-180f,
                       SensorHelper.rotation.eulerAngles.y,
                       SensorHelper.rotation.eulerAngles.z + 90)), 0.2f);

            }
            else
            { 
                frecceGUI = false;
                // Plain gyro mode eases 0.2 of the way toward the sensor angles each frame.
                transform.rotation = Quaternion.Lerp(transform.rotation,
                    Quaternion.Euler(new Vector3(SensorHelper.rotation.eulerAngles.x,
                        SensorHelper.rotation.eulerAngles.y,
                        SensorHelper.rotation.eulerAngles.z)), 0.2f);

            }

        }

        if (Input.touchCount == 2 && interactionIsActive)
        {
            Touch f0 = Input.GetTouch(0), f1 = Input.GetTouch(1);
            Vector3 delta0 = new Vector3(f0.deltaPosition.x, f0.deltaPosition.y, 0);
            Vector3 delta1 = new Vector3(f1.deltaPosition.x, f1.deltaPosition.y, 0);

            float f0f1Dist = Vector3.Distance(f0.position, f1.position);

            if ((f0.phase == TouchPhase.Moved) && (f1.phase == TouchPhase.Moved))
            {


                Vector3 v0 = delta0.normalized;
                Vector3 v1 = delta1.normalized;
                // Below -0.7 the fingers move in roughly opposite directions, an angle above about
                // 134 degrees, as in a pinch.
                float dotProduct = Vector3.Dot(v0, v1);




                if (dotProduct < -0.7f)
                {

                    // For example, fingers spreading by 50 pixels give diff 5, so the field of
                    // view drops by 5 and the view zooms in.
                    float diff = f0f1Dist - lastf0f1Dist;
                    diff /= 10;
                    float fieldOfView = camera.fieldOfView - diff;

                    // Results outside the open range are pinned to the nearer limit.
                    if (fieldOfView > limitZoomIn && fieldOfView < limitZoomOut)
                    {
                        camera.fieldOfView = fieldOfView;
                    }
                    else if (fieldOfView <= limitZoomIn)
                    {
                        camera.fieldOfView = limitZoomIn;
                    }
                    else if (fieldOfView >= limitZoomOut)
                    {
                        camera.fieldOfView = limitZoomOut;
                    }
                }
            }
            // This is stored on every two-touch frame, even without movement, so the next
            // difference is measured from the current spread.
            lastf0f1Dist = f0f1Dist;
        }
    }

    void OnGUI()
    {
        if (frecceGUI)
        {
            // Arrows 64x128 are drawn, vertically centred, at the right edge (frecce[0]) and left
            // edge (frecce[1]).
            if (guic.frecce.Length > 0)
            {
                GUI.DrawTexture(new Rect(Screen.width - 64, Screen.height/2 - 64, 64, 128), guic.frecce[0]);
                GUI.DrawTexture(new Rect(0, Screen.height/2 - 64, 64, 128), guic.frecce[1]);
            }
        }

    }

    /// <summary>
    /// This stops only pinch zoom; rotation is switched separately with the compass methods.
    /// </summary>
    public void disableInteraction()
    {
        interactionIsActive = false;
    }

    public void enableInteraction()
    {
        interactionIsActive = true;
    }

    public void enableCompassInteraction()
    {
        compassInteraction = true;
    }
    public void disableCompassInteraction()
    {
        compassInteraction = false;
    }
}
