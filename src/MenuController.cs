using UnityEngine;

/**
* 
*main menu controller
* 
*/
public class MenuController : MonoBehaviour {
	//system which control the elements
	public MenuElement[] menuElementsList;
	//skin when you propose to delete all
	public GUISkin skForDeleteAll;
	private GUIController guiC;
	public Texture2D[] interactivityImage;
	public Texture2D[] musicImage;
	private globalController gl;
	public Texture2D backIcon;
	public GUISkin skinNoButton;
	private int choosed_mode_gyro;//attribute to store logic of selected gyro mode
	// Use this for initialization
	/**
	* at the beginning we active only the first row, because the others will return
	* in the past
	*/
	void Start () 
	{
		// Fetched before the branch so that both scenes set the GUI to the menu.
		guiC=(GUIController)FindObjectOfType(typeof(GUIController));
		
		//to fix bug of application.load
		//use only when the normal level is showned
		if(Application.loadedLevelName!="resetAll")
		{
			//take the global controller
			gl=(globalController)FindObjectOfType(typeof(globalController));
			//for all menu elements from the last level
			print("level:"+gl.getLastLevel());
			// Unlocks rows 0 up to the last level reached, bounded by the list length.
			for(int i=0;i<gl.getLastLevel()+1;i++)
			{
				//take the star i control that there is a bug in unity2 to control the length of array
				//this si the cause why i put i greater than zero, for skip this unity bug.
				//nevertheless if you have 6 level yu must put 5, but its difficult considering how il was in some pc
				if(menuElementsList.Length>i)
				{
					//activa from the row number i from i=0 to length
					menuElementsList[i].Activate();
				}
			}
		}
		else
		{
			//take the global controller
			gl=(globalController)FindObjectOfType(typeof(globalController));	
		}
		guiC.setActiveGUI("menu");
	}
	//SBLOCCO INTERO SCHEMA
	void Update(){
		// A single rightward swipe near the top-left corner grants a fixed set of items and stores
		// level 8.
		if (Input.touchCount == 1) {
			Touch f = Input.GetTouch (0);
						if (Input.GetTouch (0).deltaPosition.x > 0) {
								if (f.position.x < 150) {
										if (f.position.y > 400) {
												print ("cheat2");
//												chiave levelUP
												gl.pl.addItemToInventory (12);
//												quadrato verde
												gl.pl.addItemToInventory( 24);
//												batteria per torcia
												gl.pl.addItemToInventory( 27);
//												battitore incendio
												gl.pl.addItemToInventory( 31);
//												uova
												gl.pl.addItemToInventory( 34);
//												monete
												gl.pl.addItemToInventory( 38);
//												scatolone rosso
												gl.pl.addItemToInventory( 49);
//												chiave naturalScircelit level4
												gl.pl.addItemToInventory( 53);
//												card
												gl.pl.addItemToInventory( 57);
//												pila ARDUINO
												gl.pl.addItemToInventory( 58);

												PlayerPrefs.SetInt ("level", 8);
										}
								}
						}
				}
		}
	
	//disegna i due ultimi bottoni nel caso siamo in movePlayerDefe
	void OnGUI()
	{
		//if we are in deleteall! LEVEL
		if(Application.loadedLevelName=="resetAll")
		{
			//show a children with the skin indicated
			GUI.skin=skForDeleteAll;
			//DELETE BOX
			GUI.Box(new Rect(0,Screen.height/2,Screen.width,Screen.height/2),"Would you like to reset the game?");
			//optione box
			//OPTION BOX
			GUI.Box(new Rect(0,0,Screen.width,Screen.height/2),"Options:");
			//YES
			if(GUI.Button(new Rect(Screen.width/2-Screen.width/4-10,Screen.height/4*3,Screen.width/4,Screen.height/8),"YES"))
			{
				//DELETE ALL DATAS
				PlayerPrefs.DeleteAll();
				// Written again straight after DeleteAll so the menu still finds a starting level.
				PlayerPrefs.SetInt("level",0);
				//nearly to the player we delete the inventory
				Player pl=(Player)FindObjectOfType(typeof(Player));
				pl.deleteAllInventoryItems();
				Application.LoadLevel("menu");
			}
			//no
			if(GUI.Button(new Rect(Screen.width/2+10,Screen.height/4*3,Screen.width/4,Screen.height/8),"NO"))
			{
				Application.LoadLevel("menu");
			}
			//initialize the -1 
			int c=-1;
			//setting the image for music
			if(gl.getMusic()==true)
			{
				c=0;
			}
			else
			{
				c=1;
			}
			//set new skin
			GUI.skin=skinNoButton;
			//use setButton and image for the music
			if(GUI.Button(new Rect(Screen.width/2-Screen.height/5-10,Screen.height/4,Screen.height/5,Screen.height/5),musicImage[c]))
			{
				if(c==0)
				{
					gl.setMusic(false);
				}
				else
				{
					gl.setMusic(true);
				}
			}
			//integer to set interactivy
			c=-1;
			// Later checks override earlier ones, so gyro-reverse wins if several flags are set;
			// if none is set, c stays -1 and indexing fails.
			if(gl.getPreferTouch()==true)
			{
				c=0;
			}
			if(gl.getGyro()==true)
			{
				c=1;
			}
			if(gl.getGyroReverse()==true)
			{
				c=2;
			}
			// Each tap advances the mode: touch, then gyro, then reverse, then back to touch. The
			// choice is saved as 0, 1 or 2.
			if(GUI.Button(new Rect(Screen.width/2+10,Screen.height/4,Screen.height/5,Screen.height/5),interactivityImage[c]))
			{
				if(c==0)
				{
					gl.setTouch(false);
					gl.setGyroReverse(false);
					gl.setGyro(true);
					PlayerPrefs.SetInt("mode_gyro",1);
					PlayerPrefs.Save ();
				}
				if(c==1)
				{
					gl.setTouch(false);
					gl.setGyroReverse(true);
					gl.setGyro(false);
					PlayerPrefs.SetInt("mode_gyro",2);
					PlayerPrefs.Save ();
				}
				if(c==2)
				{
					gl.setTouch(true);
					gl.setGyroReverse(false);
					gl.setGyro(false);
					PlayerPrefs.SetInt("mode_gyro",0);
					PlayerPrefs.Save ();
				}
			}
			//BACK BUTTON
			if(GUI.Button(new Rect(Screen.width-128,Screen.height-128,128,128),backIcon))
			{
				Application.LoadLevel("menu");
			}
		}
	}
}
