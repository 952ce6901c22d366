/*
 * While the screen is touched, turns the object by yaw and pitch in proportion to how far the
 * first touch is from screen centre, then clears roll. bubbleTouchInteraction repeats the same
 * steps for callers.
 */
using UnityEngine;

public class bubbleTouch : MonoBehaviour {

    private Touch thisTouch;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Input.touchCount > 0)
        {
            // Screen.width / 2 is integer division, and x runs from -1 to 1; a touch at centre
            // gives 0, so no turn.
            float x = Input.GetTouch(0).position.x / (Screen.width / 2) - 1;
            // y is negated, so touches above centre give negative pitch.
            float y = -( Input.GetTouch(0).position.y / (Screen.height / 2) - 1);

            if (Input.touchCount == 1)
            {
                this.transform.Rotate(new Vector3(0, x * 2, 0));
                this.transform.Rotate(new Vector3(y * 2, 0, 0));
            }

            // Successive Rotate calls can build up roll, so z is reset to 0 and only pitch and yaw
            // are kept.
            transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0));
        }
	}

    public void bubbleTouchInteraction()
    {
        if (Input.touchCount > 0)
        {
            float x = Input.GetTouch(0).position.x / (Screen.width / 2) - 1;
            float y = -(Input.GetTouch(0).position.y / (Screen.height / 2) - 1);

            if (Input.touchCount == 1)
            {
                this.transform.Rotate(new Vector3(0, x * 2, 0));
                this.transform.Rotate(new Vector3(y * 2, 0, 0));
            }

            transform.rotation = Quaternion.Euler(new Vector3(transform.rotation.eulerAngles.x, transform.rotation.eulerAngles.y, 0));
        }
    }
}
