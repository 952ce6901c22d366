/*
 * Code lock whose unlocked flag is set by checkCode on an exact, case-sensitive match and then
 * stays true; Door reads it through isUnlocked, and setActiveNow opens the keyboard view in
 * GUIController.
 */
using UnityEngine;

public class SecurityKeyboard : MonoBehaviour {
	public Texture2D appeareance;
	public string codebon;
	private bool unlocked=false;
	private bool activeNow=false;
	private GUIController guiC;
	void Start(){
		guiC=(GUIController)FindObjectOfType(typeof(GUIController));
	}
	
	public void setActiveNow(){
		activeNow=true;
		
		guiC.setSecurityKeyboardViewActive(this);
	
	}
	public bool checkCode(string code){
		if(code==codebon)
		{
			unlocked=true;
			return true;
		}
		else
		{
			return false;
		}
	}
	public bool isUnlocked(){
			return unlocked;
	
	}
}
