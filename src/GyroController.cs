/*
 * Counts frames in a repeating cycle and reads the gyroscope on the first frame of each cycle when
 * one exists.
 */
using UnityEngine;

public class GyroController : MonoBehaviour {
    int i;
	void Start ()
    {
        i = 0;
    }
	
	void Update ()
    {

        if (i == 0 && Input.isGyroAvailable)
        {


            Gyroscope gyro = Input.gyro;


        }
        else
        {



        }

        i++;


        if(i > 30)
        {
            i = 0;
        }
    }
}
