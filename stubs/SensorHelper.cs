// Replacement for SensorHelper (outside code): the device's rotation, read from the gyroscope's
// attitude that the host sets.
using UnityEngine;

public static class SensorHelper {
	public static void ActivateRotation() {
		Input.gyro.enabled = true;
	}

	public static Quaternion rotation {
		get { return Input.gyro.enabled ? Input.gyro.attitude : Quaternion.identity; }
	}
}
