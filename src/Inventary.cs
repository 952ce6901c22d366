/*
 * Holds the item database and the player's inventory array, plus a box inset by 1/32 of the screen
 * per side, e.g. 32, 24, 960, 720 on 1024x768. The parameterless constructor finds Player and
 * globalController in the scene itself.
 */
using UnityEngine;
public class Inventary
{
	public ItemsDatabase itemsDB;
	public int[] inventoryItemsPlayer;
	public Rect boxIn;
	private PickableItemInventory it;
	public bool activeNow;

	public Inventary(ItemsDatabase itemDB,Player pl)
	{
		boxIn=new Rect(Screen.width/32,Screen.height/32,Screen.width-Screen.width/16,Screen.height-Screen.height/16);
		itemsDB=itemDB;		
		// Player replaces its array on every add or remove, so this keeps the array from
		// construction time.
		inventoryItemsPlayer=pl.inventory;
		activeNow=true;
	}
	public Inventary()
	{
		boxIn=new Rect(Screen.width/32,Screen.height/32,Screen.width-Screen.width/16,Screen.height-Screen.height/16);
		Player pl=(Player)Object.FindObjectOfType(typeof(Player));
		itemsDB=((globalController)(Object.FindObjectOfType(typeof(globalController)))).getItemsDatabase();		
		inventoryItemsPlayer=pl.inventory;
		activeNow=true;		
	}

	void Update ()
	{
		foreach (Touch touch in Input.touches) {

			if (touch.phase==TouchPhase.Began) {
				
				
				Ray ray = Camera.main.ScreenPointToRay(touch.position);
				RaycastHit hit;


				
				if (Physics.Raycast(ray, out hit))
					{
						
					}
				
				}
			}
			
		}
	}
