/*
 * Keeps persistent game settings and progress. Start applies the saved input mode, builds the
 * items database and restores the saved inventory from PlayerPrefs. The current skybox name is
 * mapped to a state index, which getLevel buckets into a level. Each scene load records the
 * reached level and the player's inventory, or merges new items when an earlier level is replayed.
 * The remaining methods get and set input and music options, with music toggling the
 * AudioController.
 */
using UnityEngine;
public class globalController : MonoBehaviour {
	public PickableItemInventory[] items;
	private ItemsDatabase itemsDB;
	public Player pl;

	public string[] statesList;
	public int state;
	void Start(){
		
		ac = (AudioController)FindObjectOfType (typeof(AudioController));
		DontDestroyOnLoad(gameObject);
		Screen.sleepTimeout=0;
		if(!PlayerPrefs.HasKey("level"))
		{
			PlayerPrefs.SetInt("level",0);
			PlayerPrefs.Save();
		}
		if(PlayerPrefs.HasKey("mode_gyro"))
		{
			// 0 selects touch, 1 gyro, 2 reversed gyro; any other value leaves the field defaults,
			// which match the no-key case.
			int mode=PlayerPrefs.GetInt("mode_gyro");
			if(mode==0)
			{
				setTouch(true);
				setGyroReverse(false);
				setGyro(false);		
			}
			if(mode==1)
			{
				setTouch(false);
				setGyroReverse(false);
				setGyro(true);	
			}
			if(mode==2)
			{
				setGyroReverse(true);
				setTouch(false);
				setGyro(false);
			}	
		}
		else
		{
			setGyroReverse(true);
			setTouch(false);
			setGyro(false);	
		}
			
		itemsDB=new ItemsDatabase(items);
			if(PlayerPrefs.HasKey("invPlayerLength"))
			{
				int savedLength=PlayerPrefs.GetInt("invPlayerLength");	
				// A count above 100 is logged and ignored, and a count of 0 leaves the player's
				// inventory untouched.
				if(savedLength>100)
				{
					Debug.LogWarning("fatal error, inv length:"+savedLength);
				}	
				else
				{			
					int[] savedInventory=new int[savedLength];
					if(savedLength>0)
					{
						for(int i=0;i<savedLength;i++)
						{
							savedInventory[i]=PlayerPrefs.GetInt("objInInv_"+i);		
						
						}
						pl.inventory=savedInventory;
					}		
				}
			}
	}
	public PickableItemInventory[] getPickableItemInventory()
	{
		return items;	
	}
	public ItemsDatabase getItemsDatabase()
	{
		return itemsDB;	
	}
	public int getState()
	{
		updateState();
		return state;	
	}
	public int getLevel()
	{
		updateState();
		// Buckets: below 5, including -1, is 0; 5-8 is 1; 9 is 2; 10 and up is 3, e.g. statesList
		// index 6 gives 1.
		if(state<5)
			return 0;
		else if(state>=5 && state<9)
			return 1;
		else if (state==9)
			return 2;
		else if (state>=10)
			return 3;
		return -1;	
	}
	public void updateState()
	{
		// With no matching name the previous state stays; with repeated names the last index wins.
		if(RenderSettings.skybox!=null)
		{		
			string skyboxName=RenderSettings.skybox.name;
			int index=0;
			foreach(string s in statesList)
			{
				
				if(skyboxName==s)
				{
						state=index; 	
				}
				index++;
			}
		}
		else
		{
			state=-1;
		}
	}
	void OnLevelWasLoaded(int level)
	{
		updateState();
		// From here on level is the build index minus 2, e.g. build index 5 compares as 3.
		level-=2;//trick
		bool flag=true;
		if(Application.loadedLevelName=="resetAll")
		{
			flag=false;
		}
		if(PlayerPrefs.HasKey("level"))
		{
			if(flag)
			{
				// When replaying an earlier level, current items missing from the saved list are
				// appended and nothing is overwritten. Player never holds duplicates, so the fixed
				// savedLength bound is enough.
				if(PlayerPrefs.GetInt("level")>level){
					{	
						int savedLength=PlayerPrefs.GetInt("invPlayerLength");
						if(savedLength>100)
						{
							Debug.LogWarning("fatal error onlevelload gb lngt:"+savedLength);
							return;
						}	
							for(int i=0;i<pl.inventory.Length;i++)
						{
							bool cont=true;
								for(int j=0;j<savedLength;j++)
							{
									if(pl.inventory[i]==PlayerPrefs.GetInt("objInInv_"+j))
								{
									cont=false;
								}
							}
							if(cont)
							{
									// Re-read each time, so several new items take consecutive
									// slots: 3 saved and 2 new go to slots 3 and 4, giving 5.
									int newLength=PlayerPrefs.GetInt("invPlayerLength");
									newLength++;
								PlayerPrefs.SetInt("invPlayerLength",newLength);
								PlayerPrefs.SetInt("objInInv_"+(newLength-1),pl.inventory[i]);
								PlayerPrefs.Save();
							}
						}
					}
				
				}
				else
				if(level==1 || level==2 || level==3 || level==4 || level==7|| level==8)
				{
					PlayerPrefs.SetInt("level",level);
					// An empty inventory saves a count of 0.
					{
						// Slots past the new count may remain in PlayerPrefs but are never read,
						// since the count bounds every read.
						PlayerPrefs.SetInt("invPlayerLength",pl.inventory.Length);
						for(int i=0;i<pl.inventory.Length;i++)
						{
							PlayerPrefs.SetInt("objInInv_"+i,pl.inventory[i]);
						}
					}
				}
				PlayerPrefs.Save();
			}
		}
		else
		if(level==3 || level==4 || level==5 || level==6 || level==9 || level==10)
		{
			if(flag)
			{
				PlayerPrefs.SetInt("level",level);
			}		
		}
	}
	public int getLastLevel()
	{
		if(!PlayerPrefs.HasKey("level"))
		{
			return 1;
		}
		else
		{
			return PlayerPrefs.GetInt("level");	
		}
	}
	private bool preferTouch=false,gyro=false,gyroReverse=true,music=true;
	private AudioController ac;
	public void setTouch(bool b)
	{
		preferTouch=b;
		
	}
	public bool getPreferTouch()
	{
		return preferTouch;	
	}
	public void setGyro(bool b)
	{
		gyro=b;	
	}
	public bool getGyro()
	{
		return gyro;	
	}
	public void setGyroReverse(bool b)
	{
		gyroReverse=b;	
	}
	public bool getGyroReverse()
	{
		return  gyroReverse;
	}
	public void setMusic(bool b)
	{
		music=b;
		if(!music)
		{
			ac.StopMusic();
		}
		else
		{
			ac.RestartMusic();	
		}
	}
	public bool getMusic()
	{
		return music;
	}
	public ItemsDatabase idb
	{
		get{return itemsDB;}
	}
	
	
	
}
