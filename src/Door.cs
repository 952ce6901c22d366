/*
 * Acts as a door or trigger. goNext checks the first security keyboard, or else the first required
 * item id against the player's item in use, and gives a suggestion if the door stays shut. When
 * open and active, it may play an opening clip and re-enter goNext afterwards. It then acts on
 * whatsnext: it loads a level, swaps the skybox or shows an image through GUIController, in most
 * cases after activeObj has hidden the gathered objects.
 */
using UnityEngine;
using System.Collections;

public class Door : MonoBehaviour {
	
	/// <summary>
	/// PlayerPrefs key written the first time showImage fires; once it exists, later openings take
	/// the short path without image or sound.
	/// </summary>
	public string killWhenFired=string.Empty;
	public string sound=string.Empty;
	public Texture2D endLevel;
	public Material skybox;
	public string howToChangeSkybox;
	public string nextLevel;
	public string whatsnext;
	private Player pl;
	public bool activeNow;
	public GameObject[] objToActivate,objToDisactivate;
	/// <summary>
	/// Only element 0 of each lock list is checked, and a non-empty skNeedToUnlock means
	/// kNeedToUnlock is ignored.
	/// </summary>
	public SecurityKeyboard[] skNeedToUnlock;
	public int[] kNeedToUnlock;
	public string suggestion=string.Empty;//if player close door and does not anough item come out
	private bool setAnimationReturnOnHide=false;
	private GUIController guiCont;
	public bool animateThis,
	destroyOnOpen,youWantToAvoidTheDeactivation;//serve per non disattivare determinati oggetti,
	//true se da scegliere dalla lista, false se riempita da code di oggetti marcati come toDeactivate
	public bool hideOnChangeSkybox;
	public float secondsLastSuggestion=0.0f;
	void OnEnable() {
		if(gameObject.animation)
		gameObject.animation.Play("idle");
		pl=(Player)FindObjectOfType(typeof(Player));
		// The list is built only when not opted out and left empty in the Inspector; it snapshots
		// the active doors, pickable items, keyboards and toDeactivate-tagged objects, this door
		// included.
		if(!youWantToAvoidTheDeactivation)
		if(objToDisactivate.Length==0)
		{
			Door[] doors=(Door[])FindObjectsOfType(typeof(Door));
	 		  PickableItem[] pis=(PickableItem[])FindObjectsOfType(typeof(PickableItem));
			SecurityKeyboard[] sks=(SecurityKeyboard[])FindObjectsOfType(typeof(SecurityKeyboard));

			GameObject[] gos=GameObject.FindGameObjectsWithTag("toDeactivate");	   
			  // Segments are laid out in order: e.g. 2 doors, 3 items, 1 keyboard and 4 tagged
			  // objects give length 10, with items at 2-4, the keyboard at 5 and tagged objects at
			  // 6-9.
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
	}
	void Start() {
		OnEnable();
	}
	IEnumerator goNextOnAnimEnd(float f)
	{	
		// Waits 0.5 s past the clip, e.g. 1.7 s for a 1.2 s clip, then clears animateThis so the
		// repeated goNext skips the animation and performs whatsnext.
		f+=0.5f;
		yield return new WaitForSeconds(f);
		animateThis=false;	
		goNext();
	}

	public void goNext()
	{
		bool goOn=true;
		if(skNeedToUnlock.Length>0)
		{
			if(!skNeedToUnlock[0].isUnlocked())
			{
				goOn=false;
				if(suggestion!=string.Empty)
				{
					if(guiCont==null)
					{
						guiCont=(GUIController)FindObjectOfType(typeof(GUIController));
					}
					guiCont.StartCoroutine(guiCont.setTextOfLabelForSeconds(suggestion,secondsLastSuggestion,2));
				}
			}
		
		}
		else
		if(kNeedToUnlock.Length>0)
		{
			
			// The key counts only if it is the player's item in use; otherwise the closed sound
			// plays even without a suggestion.
			if(kNeedToUnlock[0]!=pl.objectInUse)
			{
				goOn=false;
				if(guiCont==null)
				{
					guiCont=(GUIController)FindObjectOfType(typeof(GUIController));
				}
				guiCont.ac.playSound("doorClosed");
				if(suggestion!=string.Empty)
				{
					if(guiCont==null)
					{
						guiCont=(GUIController)FindObjectOfType(typeof(GUIController));
					}
					guiCont.StartCoroutine(guiCont.setTextOfLabelForSeconds(suggestion,secondsLastSuggestion,2));
				}
			}
		}
		if(activeNow && goOn)
		{
			if(animateThis)
			{
				if(guiCont==null)
				{
						guiCont=(GUIController)FindObjectOfType(typeof(GUIController));
				}
				guiCont.ac.playSound("doorOpen");
				gameObject.animation.Play("animazionePorta");
				StartCoroutine(goNextOnAnimEnd(gameObject.animation["animazionePorta"].length));
				setAnimationReturnOnHide=true;
				// Returns so whatsnext runs from the coroutine after the clip, not now.
				return;
			}
			if(whatsnext=="nextLevel")
			{
				Application.LoadLevel(nextLevel);
		
	
			}
			else
			if(whatsnext=="skybox")
			{
					bubble.changeSkybox(skybox);
					activeObj();
					if(hideOnChangeSkybox)
					{
						// Hiding disables the object; otherwise it stays visible, but clearing
						// activeNow makes later goNext calls do nothing.
						gameObject.active=false;	
					}
					else
					{
						activeNow=false;
					}
					
					if(destroyOnOpen)
					Destroy(gameObject);

			
			}
			else
			if(whatsnext=="endLevel")
			{
				activeObj();
				if(guiCont==null)
				{
					guiCont=(GUIController)FindObjectOfType(typeof(GUIController));
				}
				guiCont.showImageBeforelevel(endLevel,nextLevel);
				gameObject.active=false;
			
			}
			else
			if(whatsnext=="showImage")
			{
	
				if(!PlayerPrefs.HasKey(killWhenFired))
				{
					
					activeObj();
					if(guiCont==null)
					{
						guiCont=(GUIController)FindObjectOfType(typeof(GUIController));
					}
					guiCont.ac.playSound(sound);
					guiCont.showImageBeforelevel(endLevel,nextLevel,skybox);
					gameObject.active=false;
					if(killWhenFired!=string.Empty)
					{
						PlayerPrefs.SetInt(killWhenFired,0);	
						PlayerPrefs.Save();
					}
				}
				else//already done
				{
					activeObj();
					bubble.changeSkybox(skybox);
					gameObject.active=false;	
				}
			}
		}
	}
	void OnDisable() {
		if(setAnimationReturnOnHide)
		{
			animateThis=true;	
		}	
	}
	/// <summary>
	/// Deactivation runs first, so an object in both lists ends active; null or destroyed entries
	/// are skipped.
	/// </summary>
	public void activeObj()
	{			
		foreach(GameObject go in objToDisactivate)	
		{
			if(go!=null)
			{
				go.active=false;			
			}
		}	
		foreach(GameObject go in objToActivate)	
		{
			if(go!=null)
			{
				go.active=true;
			}
		}
	}
}
