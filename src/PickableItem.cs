/*
 * Scene pickup that hides itself on enable when its id is already in the player's inventory.
 */
using UnityEngine;

public class PickableItem : MonoBehaviour {
	public Texture2D[] inuse;
	public int id;
	private Player pl;
		public string sugg=string.Empty;

	void Start(){
		// Found before re-running OnEnable, since Unity's first OnEnable ran with pl still null.
		pl=(Player)FindObjectOfType(typeof(Player));		
		OnEnable();
		
	}

	
	void OnEnable() {
		if(pl!=null)
		{
			 for (int i = 0; i < pl.inventory.Length; i++) {
				if(pl.inventory[i]==id)
				{
					gameObject.active=false;
					return;
				}
			 }
		}
	}
}
