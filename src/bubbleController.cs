/*
 * Relays menu and compass events as SendMessage calls to components on the same GameObject, and
 * records in compass which control mode was chosen. Menu enter and exit each run in two steps: a
 * start method, then a follow-up method that sends the next messages.
 */
using UnityEngine;

public class bubbleController : MonoBehaviour {
	

	public bool compass=true;
	
	// Use this for initialization
	void Start() {
		
		
		
		
	}
	
	// Update is called once per frame
	void Update() {
	}
	
	public void startAnimationMenuEnter(){
		SendMessage("disableInteraction");	
		SendMessage("StartHideButtonInteraction");
	}
	
	public void buttonInteractionGone(){
		SendMessage("StartShowMenuElements");
		
		
	}
	public void startAnimationMenuExit(){
		
		SendMessage("disableMenu",true);	
	}
	public void menuItemsGone(){
		SendMessage("enableInteraction");
		SendMessage("StartShowInteractionElements");
	}
	public void switchToTouch(){
		compass = false;
		SendMessage("disableCompassInteraction");
	}
	public void switchToCompass(){
		compass = true;
		SendMessage("enableCompassInteraction");
	}
	
}
