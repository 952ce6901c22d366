/*
 * Requests the "menu" scene on every frame update, starting with the first.
 */
using UnityEngine;

public class LoaderController : MonoBehaviour {

	void Update () {
		Application.LoadLevel("menu");
	}
    
}
