using UnityEngine;


// OnTap will detect the tap on a gameObject and will send
// an OnTouch ("selector") message to the gameObject to be able to
// react to the touch event.
public class OnTap : MonoBehaviour {
	
	// Update will be called once per frame
	private void Update () {
		// Check if tap or hold occurs
		foreach (Touch touch in Input.touches) {
		
		Ray ray = Camera.main.ScreenPointToRay (touch.position);
		RaycastHit hit;
		
		// Check if the ray from tap or hold touch touches an object
		if (Physics.Raycast (ray, out hit, 1000)) {
			Debug.DrawLine(ray.origin, hit.transform.position);
			hit.collider.gameObject.SendMessage("OnTouch");
			
			}
		}
	}
	
}
