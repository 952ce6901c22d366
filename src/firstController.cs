/*
 * Runs the first room's puzzle as an integer state machine fed by touches and the accelerometer.
 * Shaking the device counts shakeControl down from 100. Below zero, a coroutine dims maniLight,
 * destroys maniLegate and enables compass interaction on the main camera. Raycast touches on
 * tagged objects then light the room, move lima, count a downward drag on grata and open the exit
 * through bubble's animated skybox change. OnGUI draws the remaining count as a shrinking bar.
 */
using UnityEngine;
using System.Collections;

public class firstController : MonoBehaviour {
    
    public Material[] skyboxes;
    public Texture2D[] images;

    /// <summary>
    /// Values set here: 0 at start, 1 when slegaMani finishes, 2 after tag "0", 3 after lima, 5
    /// once the drag passes -50, 6 after tag "1".
    /// </summary>
    private int state;

    public Texture2D nullImage;
    public Light maniLight;
    /// <summary>
    /// Starts at 100, and each strong shake subtracts the rounded-up acceleration; it also scales
    /// the OnGUI bar.
    /// </summary>
    public int shakeControl;
    public GameObject maniLegate;
    private Rect barraManiLegate;
    private int fixedDimensionMani;
    public Transform[] darkToLight;
    public Transform[] dark;
    public GameObject[] crossingBars;
    public Transform[] pathLimaToCrossingBars;
    private bool cuttingBars;
    public GameObject lima;
    public GUIText Guilima;
    public float kEraseAccelerationThreshold = 1.0f;
    private float distanzapercorsa;
    
	// Use this for initialization
	void Start () {
        shakeControl = 100;
        state = 0;
        // Mode "none" sets skybox 0 at once, with no zoom.
        bubble.changeSkybox(skyboxes[state],this,"none");
        for(int i=0; i<crossingBars.Length; i++)
		{	
			iTween.MoveTo (crossingBars[i],dark[i].position,0.01f);
       		iTween.RotateTo (crossingBars[i], dark[i].rotation.eulerAngles,0.01f);
		}

        // The bar spans the screen less a sixteenth on each side: a width of 960 gives x 60 and
        // 840 pixels. It is 28 pixels high and sits a twelfth of the height above the bottom edge.
        fixedDimensionMani = Screen.width - 2 * (Screen.width / 16);
	    barraManiLegate = new Rect(Screen.width / 16, Screen.height - Screen.height / 12-28, Screen.width - 2 * (Screen.width / 16), 28);
        Camera.mainCamera.SendMessage("disableCompassInteraction");

	}
	
	// Update is called once per frame
	void Update () {

        // Touches are handled before the switch, so a state set by a touch takes effect in the
        // same frame.
        foreach (Touch touch in Input.touches)
        {
           Ray ray = Camera.main.ScreenPointToRay(touch.position);
            RaycastHit hit;
            if (touch.phase == TouchPhase.Began)
            {
                if (Physics.Raycast(ray, out hit))
                {
                    // Tag "0" lights the room: it shows skybox 2 and moves the bars to their lit
                    // poses. It can run again until the grate breaks (state 5).
                    if(hit.collider.gameObject.tag == "0" && state < 5)
                    {
                        state = 2;
                        bubble.changeSkybox(skyboxes[state]);
                        for(int i=0; i<crossingBars.Length; i++)
		                {	
			                iTween.MoveTo (crossingBars[i],darkToLight[i].position,0.01f);
       		                iTween.RotateTo (crossingBars[i], darkToLight[i].rotation.eulerAngles,0.01f);
		                }
                    }
                    // Only in state 5 does tag "1" open the exit: zoom to skybox 3, then destroy
                    // every bar and the touched object.
                    if(hit.collider.gameObject.tag == "1" && state==5)
                    {
                        state = 6;
						
                        bubble.changeSkybox(skyboxes[3],this);
						foreach(GameObject w in crossingBars)
						{
							Destroy(w);	
						}
                        Destroy(hit.collider.gameObject);
                    }
                    // From state 2 on, touching lima moves it along pathLimaToCrossingBars over 2
                    // seconds.
                    if(hit.collider.gameObject.tag == "lima" && state > 1)
                    {
                        state = 3;
						Guilima.text = "LIMA";
                        iTween.MoveTo(hit.collider.gameObject,iTween.Hash("path",pathLimaToCrossingBars,"time",2));
                    }
					
					// The drag only counts while a touch that began on grata is held; Ended or
					// Canceled clears the flag below.
					if(hit.collider.gameObject.tag == "grata" && state > 2)
                    {	
                        cuttingBars = true;
                    }
                    
                }
            }
            if((touch.phase == TouchPhase.Moved) && (cuttingBars))
            {
				
				Guilima.text = distanzapercorsa.ToString();
				
				float kFilingScale = 0.001f;
				// The file follows the finger's y delta. The running sum adds the delta in pixels,
				// and reaching below -50 sets state 5.
				float yPos = lima.transform.position.y + touch.deltaPosition.y*kFilingScale;
				distanzapercorsa = distanzapercorsa + touch.deltaPosition.y;
				lima.transform.position = new Vector3(lima.transform.position.x,yPos,lima.transform.position.z);
				if(distanzapercorsa < -50)
				{
					state = 5;
				}
            }
			if((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))
			{
				cuttingBars = false;
			}
        }
        

        switch(state)
        {
            case 0:
                // Once the count is below zero, each frame in state 0 starts another slegaMani
                // coroutine until one sets state 1, so several dim the light together.
                if(shakeControl < 0)
                {
                    StartCoroutine(slegaMani());
                }
                else{
                Vector3 dir = Input.acceleration;
                float valoreX = dir.x;
                float valoreY = dir.y;
                float valoreZ = dir.z;
                // Magnitude of the accelerometer vector. For 1.3 the count drops by CeilToInt(1.3)
                // = 2, and maniLegate shakes for half a second.
                float acceleration = Mathf.Sqrt(valoreX * valoreX + valoreY * valoreY + valoreZ * valoreZ);
                if (acceleration >= kEraseAccelerationThreshold)
                {
                    iPhoneUtils.Vibrate();
                    iTween.ShakePosition(maniLegate, new Vector3(100, 0, 0), 0.5f);
                    shakeControl-=Mathf.CeilToInt(acceleration);
                    
                }
                }
                break;
            case 1:
                
                break;
            case 2:
                break;
            // State 5 repeats every frame, destroying the first bar and reapplying skybox 2 each
            // time.
            case 5:
                
                
                
                
                
                Destroy(crossingBars[0]);
                bubble.changeSkybox(skyboxes[2]);
                
                Guilima.text = "grata distrutta";
                break;
            
        }
	}
	IEnumerator slegaMani()
	{	
		// Each run lowers intensity by 0.02 after 0.1 s, so from 1 it takes 50 steps. At or below
		// zero, it destroys maniLegate, enables compass interaction and sets state 1.
		yield return new WaitForSeconds(0.1f);
        
		
        
       if (maniLight.intensity > 0)
       {
           maniLight.intensity -= 0.02f;
           
           
           
       }
       else {
            
            Destroy(maniLegate);
        		    
           Camera.mainCamera.SendMessage("enableCompassInteraction");
         state = 1;
       }
		
	}
	
	void OnGUI()
	{	
		// Two buttons at the top left send the disable or enable message straight to the main
		// camera.
		if(GUI.Button(new Rect(0,0,100,50),"disable bubble"))
		{
			Camera.mainCamera.SendMessage("disableCompassInteraction");
		}

		if(GUI.Button(new Rect(110,0,100,50),"activate bubble"))
		{
			Camera.mainCamera.SendMessage("enableCompassInteraction");
		}
        
        if(shakeControl>0)
	    {
	        // The colour shifts with the count: 80 gives (0.5, 0.2, 0), and 30 gives (0.3, 0.5,
	        // 0).
	        if (shakeControl > 50)
	        {
	            GUI.backgroundColor = new Color(0.5f, 1 - shakeControl / 100f, 0);
	        }
	        else
	        {
	            GUI.backgroundColor = new Color(shakeControl / 100f, 0.5f, 0);
	        }
	        GUIStyle barStyle = new GUIStyle();
	        barStyle.normal.background = nullImage;
	
	        // Width is the fixed span times shakeControl/100, so a count of 50 draws half of it.
	        barraManiLegate.width = fixedDimensionMani * (shakeControl / 100f);
	        GUI.Label(barraManiLegate, "", barStyle);
	    }

	}
}
