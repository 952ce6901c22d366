using UnityEngine;

// OnTapReceiver is the class receiving the OnTouch message activated by OnTap.
public class OnTapReceiver : MonoBehaviour {
	
	// OnTouch is called every time the gameObject to which this script is attached
	// is touched; it moves the gameObject sideways.
	private void OnTouch() {

		// Each OnTouch adds another 200-unit move in x. Holding a finger therefore stacks tweens
		// every frame.
		iTween.MoveAdd(gameObject,iTween.Hash("x",200,"time",0.5f,"easetype","easeInBack"));

	}
}
