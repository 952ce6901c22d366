/*
 * Handles the second room by raycasting each touch and switching skyboxes by the hit object's tag.
 * Tag "0" sets skybox 1 at once. Tag "1" runs bubble's zoom animation to skybox 2 and destroys the
 * touched object.
 */
using UnityEngine;

public class secondController : MonoBehaviour {
	public Material[] skyboxes;
    public Texture2D[] images;
	private bool flagActivateTouch;
    private int state;

    public Texture2D nullImage;

	// Use this for initialization
	void Start () {
		flagActivateTouch = false;
		state = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Touches are ignored until flagActivateTouch is set; Start clears it.
		if(flagActivateTouch)
        {
            foreach (Touch touch in Input.touches)
            {
                Ray ray = Camera.main.ScreenPointToRay(touch.position);
                RaycastHit hit;
                
                // Every touch phase is tested, not only Began, so a finger held on a tag "0"
                // object reapplies the skybox each frame.
                if (Physics.Raycast(ray, out hit))
                {
                    if(hit.collider.gameObject.tag == "0")
                    {
                        state = 1;
                        bubble.changeSkybox(skyboxes[state]);
                    }
                    if(hit.collider.gameObject.tag == "1")
                    {
                        state = 2;
                        bubble.changeSkybox(skyboxes[state],this);
                        Destroy(hit.collider.gameObject);
                    }
                }
                
            }
        }
        switch(state)
        {
            case 0:
                
                break;
            case 1:
                
                break;
            case 2:
                break;
            
        }
	}

}
