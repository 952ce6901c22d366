/*
 * Drives an interactive obstacle that, while active, puts the GUI in menu or life-bar mode and
 * switches off compass interaction on the main camera. In shake mode each strong shake vibrates
 * the device, shakes the object and drains life, and once life falls below zero action is called.
 * action counts state down; at -1 it either plays the first clip or restores the compass, runs
 * activeObj, hides the GUI and destroys the object.
 */
using UnityEngine;

public class ObjInteractive : MonoBehaviour {
	public int life;
	public int[] objNeeded;
		
	public string interactivity; //shake?
	public string[] anims;
	/// <summary>
	/// action finishes only when state reaches exactly -1, e.g. state 2 needs three calls; calls
	/// beyond that go lower and do nothing.
	/// </summary>
	public int state;//count up to 0
	public bool activeNow;
	private GUIController guiC;
	
	public string suggestion=string.Empty;

	public GameObject[] objToActivate,objToDisactivate;// da attivare/disattivare solo quando che esso viene portato a termine.
	public bool youWantToAvoidTheDeactivation;//se voglio disattivare qualcosa che non sia nella lista objtodisactivate es un oggetto diverso da un porta
	public float secondsLastSuggestion=0.0f;
	void Start(){
		// Unlike Door, this overwrites any Inspector list, so objToDisactivate is used as set only
		// when the opt-out is true.
		if(!youWantToAvoidTheDeactivation)
		{
			
			Door[] doors=(Door[])FindObjectsOfType(typeof(Door));
	 		  PickableItem[] pis=(PickableItem[])FindObjectsOfType(typeof(PickableItem));
			SecurityKeyboard[] sks=(SecurityKeyboard[])FindObjectsOfType(typeof(SecurityKeyboard));
			
			GameObject[] gos=GameObject.FindGameObjectsWithTag("toDeactivate");	   
			  objToDisactivate=new GameObject[doors.Length+pis.Length+sks.Length+gos.Length];
			for(int i=0;i<doors.Length;i++)
			{
				objToDisactivate[i]=doors[i].gameObject;
			}
			for(int i=0;i<pis.Length;i++)
			{
				objToDisactivate[i+doors.Length]=pis[i].gameObject;
			}
			int offset=doors.Length+pis.Length;
			for(int i=0;i<sks.Length;i++)
			{
				objToDisactivate[i+offset]=sks[i].gameObject;
			}
			offset=doors.Length+pis.Length+sks.Length;
			for(int i=0;i<gos.Length;i++)
			{
				objToDisactivate[i+offset]=gos[i];
			}
		}
		guiC=(GUIController)FindObjectOfType(typeof(GUIController));
		if(activeNow)	
		{
			guiC.setActiveGUI("menu");
			Camera.mainCamera.SendMessage("disableCompassInteraction");
		}
	}
	public string textBeforeDestroy=string.Empty;
	
	public Transform objTocreate;
	public void giveSuggestion()
	{
			guiC.StartCoroutine(	
				guiC.setTextOfLabelForSeconds(suggestion,secondsLastSuggestion,0));			
	}
	public void action()
	{
	state--;
		if(state==-1)
		{
			if(anims.Length==0)
			{			
				Camera.mainCamera.SendMessage("enableCompassInteraction");		
				activeNow=false;
				activeObj();
				
				guiC.disableGUIView();
				if(textBeforeDestroy!=string.Empty)
				{
					// The coroutine runs on guiC so the text still shows after this object is
					// destroyed.
					guiC.StartCoroutine(	
						guiC.setTextOfLabelForSeconds(textBeforeDestroy,secondsLastSuggestion,3));
				}
				Destroy(gameObject);
			}
			else
				gameObject.animation.Play(anims[0]);
		}
	}
	public void setActive()
	{
		activeNow=true;	
		if(interactivity=="shake")
		{
			guiC.showLifeBarForSeconds(this,-1.0f);	
		}
		else
		{
			guiC.setActiveGUI("menu");
		}
		Camera.mainCamera.SendMessage("disableCompassInteraction");
	}
	public void activeObj()
	{			
		if(objToDisactivate.Length>0)
		foreach(GameObject go in objToDisactivate)	
		{
			if(go)
			{
				go.active=false;			
			}
		}	
		foreach(GameObject go in objToActivate)	
		{
			if(go)
			{
				go.active=true;
			}
		}
	}
	
	
	float kEraseAccelerationThreshold=1.5f;
	
public void Update ()
	{
		if(activeNow)
		{
			if(interactivity=="shake")
			{
				Vector3 accel=Input.acceleration;
				
				float var_x=accel.x;
				float var_y=accel.y;
				float var_z=accel.z;
				// Magnitude is in g, about 1 at rest: (1.2, 0.9, 0.4) gives sqrt(2.41), about
				// 1.55, which passes and costs CeilToInt, so 2 life.
				float totalVar = Mathf.Sqrt((var_x * var_x) + (var_y * var_y) + (var_z * var_z));
				if (totalVar >= kEraseAccelerationThreshold) {
				iPhoneUtils.Vibrate();
				if(guiC.activElement!=2)	
					guiC.showLifeBarForSeconds(this,-1.0f);
				iTween.ShakePosition(gameObject,new Vector3(100f,0f,0f),0.5f);
				life-=Mathf.CeilToInt(totalVar);
				// Strictly below zero, so life 0 still takes one more shake.
				if(life<0)
				{
					action();
				}//if end
			}
			}//interactivity end
		}
	}
}
