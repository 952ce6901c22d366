using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/**
*Controller delegate to manage GUI elements
* 
*/
public class GUIController : MonoBehaviour {
	//attribute containing the active element
	//-1 no gui element on the screen
	/*
	*0 menu 
	* 1 inventory
	* 2 life bar
	* 3 life object
	* 4 keyboard
	* 5 image before level
	* 6 image before level with another end
	* 7 inventory select
	*/
	public  int activElement;
	//the player
	private Player pl;
	//the skin for the inventary
	public GUISkin skForInventary;
	private globalController gl;
	/// <summary>
	/// Looked up in Start and used for every GUI sound, so an AudioController must exist in the
	/// scene before this starts.
	/// </summary>
	public AudioController ac;
	//gui label text/:
	public Texture2D[] frecce;
	public string textOfLabel;
	public GUISkin textForLabel;
	private Rect boxPos;
	private Rect destPos;
	/// <summary>
	/// Interpolation factor for the sliding label, raised from 0 to 1 by go() in steps of 0.1.
	/// </summary>
	private float controller;
	//end gui label
	public Texture2D waitImage;
	public Texture2D windRose;
	public Texture2D[] maps;
	public Vector2[] positions;
	public Texture2D[] pointerFrames;
	/// <summary>
	/// Index into pointerFrames, cycled by animateMarker while the map is shown.
	/// </summary>
	public int pointer;
	public Texture2D nullImageMap;
	private Inventary inv;
	public Texture2D back;
	public Texture2D menu;
	public Texture2D backIcon;
	public Texture2D inventImg;
	private Rect boxInventario;
	public Texture2D selection;
	private ObjInteractive objInteractive;
	private Rect barBox;
	private int fixedBar;
	public Texture2D nullImage;
	private Texture2D objInUseAppear;
	public Texture2D nextImage;
	private Texture2D textureToShow;
	private string levelToLoad;
	private SecurityKeyboard securityKeyboard;
	private string code = string.Empty;
	// Use this for initialization
	/**
	*initializate all the variables
	*
	*/
	void Start () {
		ac=(AudioController)FindObjectOfType(typeof(AudioController));
		pointer=0;
		gl = (globalController)FindObjectOfType(typeof(globalController));
		// Full bar width in pixels: the screen width minus a sixteenth margin on each side, e.g.
		// 1024 - 2*64 = 896.
		fixedBar = Screen.width-2*(Screen.width/16);
		// The bar sits a twelfth of the screen height above the bottom edge and is 28 pixels tall.
		barBox = new Rect (Screen.width/16,Screen.height-Screen.height/12-28,Screen.width-2*(Screen.width/16),28);
		boxInventario = new Rect (Screen.width-Screen.width/10,Screen.height-Screen.width/10,Screen.width/10,Screen.width/10);
		// Both label rects start one screen width off the left edge, so the label is hidden until
		// an enter animation moves it.
		destPos=new Rect(-Screen.width,Screen.height-150,Screen.width,125);
		boxPos=new Rect(-Screen.width,Screen.height-150,Screen.width,125);
		inv=new Inventary();
	}
	/**
	*Display the GUI elemets in the right case
	*
	*/
	void OnGUI () {

		// Reset every frame; only the no-element and object-in-use states turn the inventory and
		// map buttons on.
		bool showButtons=false;
		//if no element is active, give the posisibility to display the buttons
		if (activElement == -1) 
		{
			showButtons = true;
		} 
		//the menu
		if (activElement == 0) 
		{
		} 
		//inventory
		else if (activElement == 1) 
		{
			if(inv.activeNow==true)
			{
				textOfLabel=string.Empty;
				//pause the game
				Time.timeScale=0;
				GUI.backgroundColor=new Color(1f,1f,1f,0.8f);
				GUIStyle stl=new GUIStyle();
				stl.normal.background = nullImage;
				//the inventory box in background
				GUI.Label (inv.boxIn,string.Empty,stl);
				//var to j=jump into the elements
				int j=0;
				//is the size of the frame, to be equal to the elements
				int wd=Screen.width/18;
				//size of buttons
				int wdb=Screen.width/6;
				//var which indicate which "row" trw row tastar
				int h;
				//the number of the element in the descending order
				int c=0;
				//position of the elements in the line
				int ht=Screen.height/5;
				//set the GUI skin for inventory
				GUI.skin = skForInventary;
				//we can put 4 elements for line
				int maxForLine=4;
				//show only the elements present in the inventory
				//find with cicle foreach the objects present in the database of the objects
				foreach (PickableItemInventory obj in inv.itemsDB.items) 
				{
					//now cycle througt the inventory of the player
					for(int i=0;i<pl.inventory.Length;i++)
					{
						//this because we have to find to every element the jump data
						if(obj.id==pl.inventory[i])
						{
							//row number actual
							h=Mathf.FloorToInt(j/maxForLine);
							//posit the object with the caracteristics of the actual object
							if(GUI.Button(new Rect(wd*(j-maxForLine*h+1)+wdb*(j-maxForLine*h),wd*(1+h)+ht*h,wdb,ht),obj.thumbnail))
							{
								// Usable items go straight into use and close the inventory;
								// others open the full-size view in state 7.
								if(obj.usable==true)
								{
									//var 'answer' is in the variable of the object in use in the player class
									//put it true
									pl.setObjectInUse(obj.id);
									//re-initialize the time
									Time.timeScale=1;
									//do the color of the background of the obj
									putAnObjInUse(obj.appeareance);
								}
								else
								{
									//show the big window with the object
									//and the \"back\" button
									selection=obj.appeareance;
									activElement=7;
								}
							}
							//next elements of the cicle, this not cancel c
							j++;
						}
						// This counter is overwritten below before it is ever read.
						c++;
					}
				}
				//BACK HOME BUTTON
				c=11;
				// c=11 gives h=2, so the back button lands in column 3 of the bottom row.
				h=Mathf.FloorToInt(c/maxForLine);
				if(GUI.Button(new Rect(wd*(c-maxForLine*h+1)+wdb*(c-maxForLine*h),Screen.height-wd-ht,wdb,ht),back))
				{
					//nothing of active
					pl.setObjectInUse(-1);
					putAnObjInUse(-1);
					Time.timeScale=1;
				}
				//MENU BUTTON
				c=10;
				// This reuses h from the back button, so with c=10 the menu button goes in column
				// 2 of the same row.
				if(GUI.Button(new Rect(wd*(c-maxForLine*h+1)+wdb*(c-maxForLine*h),Screen.height-wd-ht,wdb,ht),menu))
				{
					//nothing is active
					pl.setObjectInUse(-1);
					putAnObjInUse(-1);
					//say to the txtInfo that the main menu has been showen
					setActiveGUI("menu");
					Time.timeScale=1;
					//go to the main menu
					Application.LoadLevel("menu");
				}
			}
		}
		//show the selected object
		else if (activElement==7)
		{
			//where the image will be on the screen when it show
			int wd=Screen.width/14;
			//the size of the buttons
			int wdb=Screen.width/6;
			GUI.backgroundColor=new Color(1f,1f,1f,0.8f);
			GUIStyle stl=new GUIStyle();
			stl.normal.background = nullImage;
			//background of the object
			GUI.Label (inv.boxIn,string.Empty,stl);
			//the object
			GUI.DrawTexture (inv.boxIn,selection);
			wdb/=2;
			//put the skin
			GUI.skin = skForInventary;
			//AND THE BACK BUTTON
			if(GUI.Button(new Rect(Screen.width-wd-wdb,Screen.height-wd-wdb,wdb,wdb),backIcon))
			{
				
				// Goes back to the inventory list, which is still paused because timeScale was
				// never restored.
				activElement=1;
			}
		} 
		//when an enemy has to be killed
		else if (activElement == 2) 
		{
			// Life is treated as 0 to 100. Above 50 the bar shifts from yellow toward green, and
			// below 50 the red part fades.
			if(objInteractive.life>0)
			{
				if(objInteractive.life>50)
					GUI.backgroundColor= new Color(0.5f,1-(objInteractive.life/100f),0);
				else
					GUI.backgroundColor= new Color((objInteractive.life/100f),0.5f,0);
				GUIStyle stl=new GUIStyle();
				stl.normal.background=nullImage;
				// The width scales with life, e.g. life 25 on a 896-pixel bar gives 224 pixels.
				barBox.width=fixedBar*(objInteractive.life/100f);
				GUI.Label (barBox,string.Empty,stl);
			}
		} 
		//PUT AN OBJECT IN USE
		else if (activElement == 3) 
		{
			// An item in use keeps the inventory and map buttons reachable.
			showButtons=true;
			int wd=Screen.width/2;
			GUI.DrawTexture (new Rect ((Screen.width-wd)/2, Screen.height-wd, wd, wd), objInUseAppear);
		
		} 
		//SHOW AN IMAGE BEFORE ALEVEL
		else if (activElement==5)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),textureToShow);
			if(GUI.Button(new Rect(Screen.width-100,Screen.height-100,100,100),nextImage))
			{
				textureToShow=null;
				activElement=-1;
			}
		}
		//SHOW IMAGE BEFORE A LEVEL
		else if (activElement==6)
		{
			GUI.skin=skForInventary;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),textureToShow);
			if(GUI.Button(new Rect(Screen.width-100,Screen.height-100,100,100),nextImage))
			{
				// State 6 stays on screen until the new scene loads, and OnLevelWasLoaded resets
				// it.
				Application.LoadLevel(levelToLoad);
			}
		}
		//SECURITY KEYBOARD
		else if (activElement == 4) 
		{
			int wd=Screen.width/2;
			int ht=Screen.height/10;
			//background
			GUI.DrawTexture (new Rect (wd-(wd/2), ht, wd,Screen.height-2*ht), securityKeyboard.appeareance);
			int h=Screen.height/2;
			int j=wd-(wd/2);
			int c=-1;
			// Three rows of keys share the lower half of the screen, less one ht.
			int wds=(Screen.height/2-ht)/3;
			int wdb=wd/3;
			// Nine keys in a 3x3 grid; when c reaches 2 the next key starts a new row.
			for(int i=0;i<9;i++)
			{
				if(c==2)
				{
					h+=wds;
					j=wd-(wd/2);
					c=-1;
				}
				c++;
				if(GUI.Button(new Rect(j+c*wdb,0+h,wdb,wds)," "+(i+1).ToString()))
				{
					code+=(i+1).ToString();
					// A code is always four digits and is checked as soon as the fourth key is
					// pressed, then cleared whether it matched or not.
					if(code.Length==4)
					{
						if(securityKeyboard.checkCode(code)==true)
						{
							ac.playSound("codeOk");
							StartCoroutine(setTextOfLabelForSeconds("The code seams the right one",2,0));
						}
						else
						{
							ac.playSound("error");
							StartCoroutine(setTextOfLabelForSeconds("Not so lucky",2,0));
						}
						code=string.Empty;
					}
				}
			}
			// Only asterisks are shown, one for each digit entered.
			string textCode=string.Empty;
			for(int i=0;i<code.Length;i++)
			{
				textCode+="*";
			}
			GUI.skin=textForLabel;
			
			GUI.Label(new Rect(wd-(wd/2-wd/4),ht*2,wd/2,ht*2),textCode);
		}
		// SHOW MAP MANIPOLATE MANIPULATE
		else if (activElement==8)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),nullImageMap);
			//the heigth in which we can going to put the map
			int b=Screen.height;
			// The map is square and sized to the smaller screen side, then centred horizontally.
			if(b>Screen.width)
			{
				b=Screen.width;
			}
			//draw map
			GUI.DrawTexture (new Rect (Screen.width/2 - b/2, 0,b,b), maps[gl.getLevel()]);
			//draw pointer
			GUI.DrawTexture (new Rect (b*positions[gl.getState()].x - 32 + (Screen.width/2 - b/2), b*positions[gl.getState()].y - 32,64,64), pointerFrames[pointer]);
			GUI.skin = skForInventary;
			if(GUI.Button(new Rect(Screen.width-74,Screen.height-74,64,64),backIcon))
			{
				activElement=-1;
				Time.timeScale=1;
			}
		}
		else if (activElement == 9) {
			GUI.DrawTexture (new Rect(Screen.width/2 - waitImage.width/2,Screen.height/2 - waitImage.height/2,waitImage.width,waitImage.height), waitImage);
		}
		//text manipolation of autoComenter
		if(textOfLabel!=string.Empty)
		{
			GUI.skin=textForLabel;
			// Lerp with a growing factor moves the label toward destPos, and it arrives when
			// controller reaches 1.
			boxPos.x=Mathf.Lerp(boxPos.x,destPos.x,controller);
			GUI.Label(boxPos,textOfLabel);
			
		}
		//show inventory and map icon when gui is active
		if(showButtons==true)
		{
			GUI.skin = skForInventary;

			if(GUI.Button (boxInventario,inventImg))
			{
				//play the sound
				ac.playSound("guiOpen");
				//show directly the inventory
				showInventary();
			}
			// Both gyro modes turn the compass by the negative device yaw; touch mode leaves it
			// upright.
			float controlGyro=0;
			int apply=1;
			if(gl.getGyroReverse())
			{
				controlGyro=-SensorHelper.rotation.eulerAngles.y;
			}
			else if(gl.getGyro())
			{
				controlGyro=-SensorHelper.rotation.eulerAngles.y;
			}
			GUIUtility.RotateAroundPivot(controlGyro,new Vector2(32*apply,Screen.height));
			if(GUI.Button (new Rect(-32*apply,Screen.height-64*apply,128*apply,128*apply), windRose))
			{
				//play the sound
				ac.playSound("guiOpen");
				//show directly the map
				showMap();
			}
		}
	}
	//show the label of the sug in  the accepted pref
	/*0left debug right debug*/

	public IEnumerator setTextOfLabelForSeconds(string c, float sec,int pref)
	{
		//if sec==-1 so the label will be deseappeared
		if(sec==-1)
		{
			// The exit direction is the mirror of the enter direction for the same pref.
			switch(pref)
			{
				case 0:autoExitRightTop();break;
				case 1:autoExitLeftTop();break;
				case 2:autoExitRightBottom();break;
				case 3:autoExitLeftBottom();break;
			}
			//wait that we finish to show
			yield return new WaitForSeconds(0.5f);
			// Cleared after the slide-out, which frees the label for the next message.
			textOfLabel=string.Empty;
		}
		else
		{
			//to not permit to do the gui lable more actual
			if(textOfLabel==string.Empty)
			{
				//it it was in keyboard turn on the suggestion
				if(activElement==4)
					activElement=-1;
				textOfLabel=c;
				//put the correct animation of enter
				switch(pref)
				{
					case 0:autoEnterLeftTop();break;
					case 1:autoEnterRightTop();break;
					case 2:autoEnterLeftBottom();break;
					case 3:autoEnterRightBottom();break;
				}
				yield return new WaitForSeconds(sec);
				// After the display time a second run with sec -1 slides the label out.
				StartCoroutine(setTextOfLabelForSeconds(c,-1,pref));
			}
		}
	}
	//functin to animate the marker
	private IEnumerator animateMarker()
	{
		yield return new WaitForSeconds(0.15f);
		// Wraps to frame 0 after the last frame.
		if((pointer+1)>pointerFrames.Length-1)
		{
			pointer=0;
		}
		else
		{
			pointer++;
		}
		// The loop stops by itself once the map closes.
		if(activElement==8)
		{
			StartCoroutine(animateMarker());
		}
	}
	
	private void showMap()
	{
		// Started before the state changes, but its first check only happens after 0.15 s, so it
		// still sees state 8.
		StartCoroutine(animateMarker());
		activElement=8;
	}
	/** 
	* show an image for seconds
	* with texture2d secs and imageToShow the texture to show
	* if no seconds passed the standard perio is 2 seconds
	*/
	public void showWaitImageForSeconds(Texture2D txt2d)
	{
		// The new texture persists and is used by later calls that pass no image.
		waitImage=txt2d;
		//set the "who to show" so the gui wil choise the image
		activElement=9;
		//disable the gui in 2 seconds
		StartCoroutine(disableGUIinSeconds(2));
	}
	public void showWaitImageForSeconds(float seconds)
	{
		//set the "who to show" so the gui wil choise the image
		activElement=9;
		//disable the gui in the given seconds
		StartCoroutine(disableGUIinSeconds(seconds));
	}
	public void showWaitImageForSeconds()
	{
		//set the "who to show" so the gui wil choise the image
		activElement=9;
		//disable the gui in 2 seconds
		StartCoroutine(disableGUIinSeconds(2));
	}
	public void showWaitImageForSeconds(Texture2D txt2d,float seconds)
	{
		waitImage=txt2d;
		//set the "who to show" so the gui wil choise the image
		activElement=9;
		//disable the gui in the given seconds
		StartCoroutine(disableGUIinSeconds(seconds));
	}
	//set the active element
	public void setActiveGUI(string s)
	{
		// "Keyboard" leaves the state unchanged; any unknown name clears it.
		if(s=="menu")
			activElement=0;
		else if (s=="lifebar")
			activElement=2;
		else if(s=="Keyboard")
		{
			
		}
		else
		{
			activElement=-1;
		}
	}
	/**
	 * 	re=set the gui when new level is loaded
	*/
	void OnLevelWasLoaded()
	{
		//reset the texture to show for the beginning image
		textureToShow=null;
		pl = (Player)FindObjectOfType(typeof(Player));
		inv=new Inventary();
		activElement=-1;
		// Stops any pending hide or slide from the previous scene, since they would change the new
		// state.
		StopAllCoroutines();
		textOfLabel=string.Empty;
		// The menu scene always begins in state 0.
		if(Application.loadedLevelName=="menu")
		{
			activElement=0;
		}
	}
	//show the inventory to true when the icons is pressed
	/*this is called by the pickable item class
	* but i dont think so the player should have the item predisposed
	*/
	public void showInventary(Player pl, ItemsDatabase idb)
	{
		// A fresh Inventary is built from the given database and player on each call.
		inv = new Inventary (idb, pl);
		this.pl = pl;
			activElement = 1;
	}
	//the same with only id of object
	public void showInventary()
	{
		activElement=1;
	}
	// put an obj in use with object texture2d:
	//this is usefull when we dont want to add an item to the
	//inventory, but only to show it -> so setting the gui top of window
	public void putAnObjInUse(Texture2D tx)
	{
		ac.playSound("guiOpen");
		//set active to 3
		activElement=3;
		//obj to show
		objInUseAppear=tx;
	}
	//put an object in use with the id of the object;
	public void putAnObjInUse(int id)
	{
		int i=0;
		for (;i<inv.itemsDB.items.Length;i++) 
		{
			if(inv.itemsDB.items[i].id==id)
			{
				ac.playSound("guiOpen");
				activElement=3;
				objInUseAppear=inv.itemsDB.items[i].appeareance;
				return;
			}
		}
		// An id that is not found, including -1, closes the GUI and restores time.
		if(i==inv.itemsDB.items.Length)
		{
			disableGUIView();
		}

	}
	//SHOW THE LIFE BAR WITH THE VALUE OF LIFE
	public void showLifeBarForSeconds(ObjInteractive obj, float seconds)
	{
		objInteractive=obj;
		activElement=2;
		// A negative duration keeps the bar shown until something else changes the state.
		if(seconds>=0)
			StartCoroutine(disableGUIinSeconds(seconds));
	} 
	//SHOW THE KEYBOARD
	public void setSecurityKeyboardViewActive(SecurityKeyboard tx)
	{
		activElement=4;
		securityKeyboard=tx;
	}
	//DEACTIVATE THE GUI IN SECONDS
	private IEnumerator disableGUIinSeconds(float s)
	{
		yield return new WaitForSeconds(s);
		activElement=-1;
	}
	//DISABLE GUI VIEW
	public void disableGUIView()
	{
		Time.timeScale=1;
		activElement=-1;
		
	}
	/// <summary>
	/// Steps controller by 0.1 every 0.1 s, so a slide takes about one second.
	/// </summary>
	private IEnumerator go()
	{
		yield return new WaitForSeconds(0.1f);
		controller+=0.1f;
		if(controller<1)
		{
			StartCoroutine(go());
		}
		else
		{
			controller=1;
		}
	}
	public void showImageBeforelevel(Texture2D texture,string s,Material skybox)
	{
		//if its the same level as before
		//show only the image
		if(s==Application.loadedLevelName)
		{
			activElement=5;
			textureToShow=texture;
			// Only the same-level overload swaps the skybox.
			bubble.changeSkybox(skybox);
		}
		else
		{
			
			activElement=6;
			textureToShow=texture;
			levelToLoad=s;
		}
	}
	public void showImageBeforelevel(Texture2D texture,string s)
	{
		//if its the same level as before
		//show only the image
		if(s==Application.loadedLevelName)
		{
			activElement=5;
			textureToShow=texture;
		}
		else
		{
			
			activElement=6;
			textureToShow=texture;
			levelToLoad=s;
		}
	}
	private void autoEnterRightBottom()
	{
		boxPos=new Rect(Screen.width,Screen.height-150,Screen.width,125);
		destPos=new Rect(0,Screen.height-150,Screen.width,125);
		// Each animation resets the factor before go() runs again.
		controller=0;
		StartCoroutine(go());
	}
	private void autoEnterLeftBottom()
	{
		
		boxPos=new Rect(-Screen.width,Screen.height-150,Screen.width,125);
		destPos=new Rect(0,Screen.height-150,Screen.width,125);
		controller=0;
		StartCoroutine(go());
	}
	private void autoExitRightBottom()
	{
		destPos=new Rect(Screen.width,Screen.height-150,Screen.width,125);
		boxPos=new Rect(0,Screen.height-150,Screen.width,125);
		controller=0;
		StartCoroutine(go());
	}
	private void autoExitLeftBottom()
	{
		destPos=new Rect(-Screen.width,Screen.height-150,Screen.width,125);
		boxPos=new Rect(0,Screen.height-150,Screen.width,125);
		controller=0;
		StartCoroutine(go());
	}
	private void autoEnterRightTop()
	{
		boxPos=new Rect(Screen.width,25,Screen.width,125);
		destPos=new Rect(0,25,Screen.width,125);
		controller=0;
		StartCoroutine(go());
	}
	private void autoEnterLeftTop()
	{
		
		boxPos=new Rect(-Screen.width,25,Screen.width,125);
		destPos=new Rect(0,25,Screen.width,125);
		controller=0;
		StartCoroutine(go());
	}
	//USE TO DISABLE THE LABELS
	private void autoExitRightTop()
	{
		destPos=new Rect(Screen.width,25,Screen.width,125);
		boxPos=new Rect(0,25,Screen.width,125);
		controller=0;
		StartCoroutine(go());
	}
	private void autoExitLeftTop()
	{
		destPos=new Rect(-Screen.width,25,Screen.width,125);
		boxPos=new Rect(0,25,Screen.width,125);
		controller=0;
		StartCoroutine(go());
	}
}
