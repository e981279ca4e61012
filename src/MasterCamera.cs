using UnityEngine;

// On "MasterCamera": follows the player in the current rotation mode.
public class MasterCamera : MonoBehaviour {

	public enum CameraRotation { DEATH, FP, ORBITALAUTO, Replay, Quest }

	// A class, so smooth.Rotation can be assigned through the field.
	[System.Serializable]
	public class SmoothSettings {
		public float Rotation;
	}

	public CameraRotation cameraRotationMode;
	public SmoothSettings smooth = new SmoothSettings();
	public float preferredDistance;
	public string strCameraTargetFPS;
	public string strCameraTargetReg;
	public GameObject player;
	public GameObject rotationObject;

	public void DoLerpAndSlerp(Vector3 pos, float posSpeed, Quaternion rot, float rotSpeed) {
	}
}
