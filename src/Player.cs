/*
 * Keeps the player's inventory as an ascending array of unique item ids plus the id of the item in
 * use, surviving scene loads.
 */
using UnityEngine;

public class Player : MonoBehaviour {
	public int[] inventory;
	
	public int objectInUse;

	void Start(){
		inventory=new int[0];
		DontDestroyOnLoad(gameObject);
	}

	public PickableItem getItemFromInventory(int k)
	{
		return null;
	}
	public void deleteAllInventoryItems(){
		inventory=new int[0];
	}
	public void addItemToInventory(int k)
	{
		// Duplicates are ignored; otherwise the id is appended and the array re-sorted, e.g. [3,7]
		// plus 5 becomes [3,7,5] then [3,5,7].
		bool add=true;
		foreach(int i in inventory)
		{
			if(i==k)
				add=false;
		}
		if(add){
			int length=inventory.Length+1;		
			int[] tempInv=new int[length];
			for (int i = 0; i < length; i++) {
				if(i==length-1)
				{
					tempInv[i]=k;
				}
				else
				{
					tempInv[i]=inventory[i];
				}
			}
			inventory=tempInv;
			for (int c = 0; c < inventory.Length; c++) 
			{ 
				for (int d = c+1; d < inventory.Length; d++) 
		        { 
			       if(inventory[c]>inventory[d]) 
		           { 
			          int dummy = inventory[c]; 
			          inventory[c] = inventory[d]; 
			          inventory[d] = dummy; 
		           } 
		        } 
			}
		}
		
	
	}
	public void setObjectInUse(int id)
	{
		objectInUse=id;
	}
	public void removeItemFromInventory(int k)
	{
		// Absent ids leave the array as is; since ids are unique, exactly one slot is dropped and
		// order is kept.
		if(System.Array.IndexOf(inventory,k)<0)
			return;
		int length=inventory.Length-1;
		int[] tempInv=new int[length];
		int j=0;
		for (int i = 0; i < length+1; i++) {
			if(inventory[i]!=k && j<length)
			{
			tempInv[j]=inventory[i];
			j++;
			}
		}
			inventory=tempInv;
	}
	public int anyObjectInUse(){
		return objectInUse;
	}
}
