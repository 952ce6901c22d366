using UnityEngine;

/**
* controller of objects in the level
* 
*/
public class LevelController : MonoBehaviour {
	//global controller
	private globalController gl;
	//the player
	private Player pl;
	//the clip to play when an item is picked
	private AudioController ac;
	//instance of objectinteractive
	private ObjInteractive objI;
	//gui element
	private GUIController guiC;
	//the box where the frame of the object will be shown
	public Rect boxInvent;
	//the pickable item
	public PickableItem[] piLevel;
	//the items which are present in the hoem database, taken global controller variables
	public PickableItemInventory[] items;
	// Use this for initialization
	/*
	* Usually if you have a singleton class, you should not need to have the
	* object reference in the inspector unless you require a reference to an 
	* instance of another object. That is the initialization to all the var
	*/
	void Start () 
	{
		// All lookups rely on these objects being present in the scene when Start runs.
		ac=(AudioController)FindObjectOfType(typeof(AudioController));
		//descrption of the box when the object is showen
		boxInvent=new Rect(Screen.width-Screen.width/12,Screen.height-Screen.height/10,Screen.width/12,Screen.height/10);
		//we take the gui controller
		guiC=(GUIController)FindObjectOfType(typeof(GUIController));
		//we take instance of global controller
		gl=(globalController)FindObjectOfType(typeof(globalController));
		//get the instance of the player
		pl = (Player)FindObjectOfType (typeof(Player));
		//instance of objectinteractive
		objI=null;
		// Every level begins with no GUI element showing and time running.
		guiC.disableGUIView();
	}
		
	public PickableItemInventory[] setTexture()
	{
		// The inventory texture is shown for whichever item matches objectInUse, and the last
		// match wins.
		items=gl.getPickableItemInventory();
		//item is an icon possed in the inventory by the player
		for(int i=0;i<items.Length;i++)
		{
			//if the object is in use
			if(items[i].id==pl.objectInUse)
			{
				//show activeNow the object in the gui
				guiC.putAnObjInUse(items[i].appeareance);
			}
		}
		return items;
	}
	/**
	*Each update the system check if an user touched the screen
	* and searching for an object in the level to pick up; if an object is clicked
	* will be do this:
	* 1) it will be check what kind of object has been touched
	* 2)if the id element of the pickableitem(the actual piece of canvas texture)
	* will be taken
	* 3) the element will be destroyed
	* 4) the object will be add to the player class together with his appeareance on the inventory texture
	*/
	void Update () 
	{
		
		//if we are in inventary i do not need a different possibilty
		//so exit
		if(guiC.activElement!=1&guiC.activElement!=4&guiC.activElement!=5&guiC.activElement!=6&guiC.activElement!=7&guiC.activElement!=8)
		{
			//if a touch will be give to the objects then:
			foreach (Touch touch in Input.touches)
			{
				//when the screen has begun to be catched
				if(touch.phase==TouchPhase.Began)
				{
						//the ray has shot to the plane in the point of touched point in the screen
						Ray ray=Camera.main.ScreenPointToRay(touch.position);
						// Only the first collider hit counts, and each touch is handled in the
						// Began phase only.
						RaycastHit hit;
						//collider!=null
						if(Physics.Raycast(ray,out hit))
						{
							
							
							//skipping until the rigth object is found
							GameObject go= hit.collider.gameObject;
								//pickableItem
								if(go.GetComponent("PickableItem"))
								{
								
									//we only destroy the touched obj
									PickableItem pi = (PickableItem)go.GetComponent("PickableItem");
									if(pi.sugg!=string.Empty)
									{
										// The hint uses pref 3, so it enters from the right at the
										// bottom.
										guiC.StartCoroutine(guiC.setTextOfLabelForSeconds(pi.sugg,4,3));
									}
									ac.playSound("objOk");
									//add item to the inventory
									pl.addItemToInventory(pi.id);
									// Destroyed after the id has been added, so the item cannot be
									// collected twice.
									Destroy(go);
								}
								else if(go.GetComponent("Door"))
								{
									Door d=(Door)go.GetComponent("Door");
									d.goNext();
								}
								//objInteractive
								else if(go.GetComponent("ObjInteractive"))
								{
									ObjInteractive po=(ObjInteractive)go.GetComponent("ObjInteractive");

							
									//see if we do need thinks to the object
									if(po.objNeeded.Length==0)
									{
										// An object that needs nothing reacts according to its
										// interactivity string.
										if(po.interactivity=="tap")
										{
											po.action();
										}
										if(po.interactivity=="shake")
										{
											po.setActive();
											po.giveSuggestion();
										}
										if(po.interactivity=="sugg")
										{
											po.giveSuggestion();
										}
									}
									else if(po.objNeeded[0]==pl.anyObjectInUse()){
										if(po.interactivity=="tap")
										{
											po.action();
											pl.setObjectInUse(-1);
										}
									}
									//if not give the suggestion
									else{
										po.giveSuggestion();
									}
								}
								//looking for the keyboard
								else if(go.GetComponent("SecurityKeyboard"))
								{
									SecurityKeyboard sk=(SecurityKeyboard)go.GetComponent("SecurityKeyboard");
									sk.setActiveNow();
								}
					
					}
				}//end touch if
			}//end foreach
		}//end menu exceptions
	}//end update
}//end level controller class
