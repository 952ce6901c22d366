using UnityEngine;

/**
*
* manage the label of the suggestion
*
*/
public class SuggestionController : MonoBehaviour {
	/// <summary>
	/// No behaviour is defined.
	/// </summary>
	void Start () {
	}
	void Update () {
	}
}//end class
