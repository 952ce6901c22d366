/*
 * Menu entry that loads its named scene or toggles its own GameObject.
 */
using UnityEngine;

public class MenuElement : MonoBehaviour {
	public string level;
	public int id;
	public void loadLevelFromMenu()
	{
		Application.LoadLevel(level);
	}
	public void Deactivate()
	{
		gameObject.active=false;	
	}
	public void Activate()
	{
		gameObject.active=true;	
	}
}
