/*
 * Item data component kept alive across scene loads.
 */
using UnityEngine;

public class PickableItemInventory : MonoBehaviour {
	public bool usable;
	public Texture2D appeareance;
	public Texture2D thumbnail;
	public int id;

	public void Awake(){
		DontDestroyOnLoad(this);
	}
}
