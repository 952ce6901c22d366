/*
 * Handles menu touches. A touch that begins on a MenuElement is remembered per finger, and a
 * draggable one follows the finger within a bounded area. A release within 0.5 s shows a wait
 * image and, 2 s later, loads that element's level; from then on, touches are ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class dragDrop : MonoBehaviour {
	public float speed=1.0f;
	private GameObject menuElement=null;
	private float timeTap;
	private bool drag=false;
	private bool goNextLevelShot=false;
	/// <summary>
	/// Maps fingerId to the element it began on; a finger keeps its first entry until it is
	/// released.
	/// </summary>
	private Hashtable htMEid;
	// Use this for initialization
	
	void Start () {
		goNextLevelShot=false;
		StartCoroutine(addCameraFade());
		menuElement=null;
		drag=false;
		htMEid=new Hashtable();
	}
	
	IEnumerator addCameraFade()
	{
		yield return new WaitForSeconds(0.5f);
	}
	
	void Update () {

		if(!goNextLevelShot)
		foreach (Touch touch in Input.touches) {
		
		if (touch.phase==TouchPhase.Began) {
				
				
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit hit;
				if (Physics.Raycast(ray, out hit, 1000)){
					
				if(hit.collider.gameObject.GetComponent("MenuElement"))
				{
					
					
					if(!htMEid.ContainsKey(touch.fingerId))
					{
						htMEid.Add(touch.fingerId,hit.collider.gameObject);
					}					
					
					menuElement=hit.collider.gameObject;
					timeTap=Time.time;
					if(hit.collider.gameObject.tag=="draggable")
					{
						drag=true;						
					}
					}
				}
		}
		else if(touch.phase==TouchPhase.Moved)
		{
			if(htMEid.ContainsKey(touch.fingerId) && drag)
			{
				menuElement=(GameObject)htMEid[touch.fingerId];
				// Both axes must stay inside the box or the frame's move is dropped: x 100 plus
				// delta 30 at speed 1 gives 130, so nothing moves.
				float newX=menuElement.transform.position.x+touch.deltaPosition.x*speed;
				float newY=menuElement.transform.position.y+touch.deltaPosition.y*speed;
				
				
				
				if(newX>-125 && newX<125  && newY>-90 && newY<90)
				{
				menuElement.transform.position=new Vector3(newX,newY,menuElement.transform.position.z);				
				}
			}
		}
		else if((touch.phase==TouchPhase.Ended || touch.phase==TouchPhase.Canceled) && htMEid.ContainsKey(touch.fingerId) && !goNextLevelShot)
		{
			if(htMEid.ContainsKey(touch.fingerId))
			{
				htMEid.Remove(touch.fingerId);
			}
			
			// A release within 0.5 s of the last Began that hit a menu element counts as a tap. Only
			// fingers that began on one get here, and none after a tap has started the load.
			if(Time.time-timeTap<0.5)
			{
				GUIController guiCont=(GUIController)FindObjectOfType(typeof(GUIController));
				guiCont.showWaitImageForSeconds(2);
				StartCoroutine(onCompleteFade());
			}
			else
			{
				menuElement=null;
			}
			drag=false;
		}
		
		}
	}
	IEnumerator onCompleteFade()
	{
		// Set before waiting so Update ignores touches during the 2 s delay.
		goNextLevelShot=true;
		yield return new WaitForSeconds(2);
		// menuElement is the last element touched by any finger, not necessarily the released one.
		if(menuElement.GetComponent("MenuElement"))
		{
			MenuElement me=(MenuElement)menuElement.GetComponent("MenuElement");
			me.loadLevelFromMenu();
		}
		
		
	}
	
}
