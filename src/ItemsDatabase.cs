/*
 * Looks up inventory items by id in a fixed array.
 */
using UnityEngine;
using System.Collections;

public class ItemsDatabase {
	public PickableItemInventory[] items;
	private ArrayList arrayPickableItem;
	public ItemsDatabase(PickableItemInventory[] items)
	{
		this.items=items;
	}
	/// <summary>
	/// Scans every entry, so the last match wins, and returns null when none matches.
	/// </summary>
	public PickableItemInventory getItem(int id)
	{
		PickableItemInventory pi=null;
		foreach(PickableItemInventory i in items)
		{
			if(i.id==id)
			{
				pi =i;
			}
		
		}
		return pi;
	}

}
