using UnityEngine;

// On "MasterCamera", the rig's root: it follows its target, the rotation point (rotationObject)
// beneath it turns, and the camera beneath that sits preferredDistance behind. The target is the
// object named by strCameraTargetFPS in first person and by strCameraTargetReg otherwise, else
// player. In the scroll (DEATH) mode the rig keeps its heading; in Quest mode it is moved by
// DoLerpAndSlerp alone.
public class MasterCamera : MonoBehaviour {

	public enum CameraRotation { DEATH, FP, ORBITALAUTO, Replay, Quest }

	// A class, so smooth.Rotation can be assigned through the field.
	[System.Serializable]
	public class SmoothSettings {
		public float Rotation = 5f;
	}

	public CameraRotation cameraRotationMode = CameraRotation.ORBITALAUTO;
	public SmoothSettings smooth = new SmoothSettings();
	public float preferredDistance = 10f;
	public string strCameraTargetFPS = string.Empty;
	public string strCameraTargetReg = string.Empty;
	public GameObject player;
	public GameObject rotationObject;

	GameObject GetTarget() {
		string targetName = cameraRotationMode == CameraRotation.FP ? strCameraTargetFPS : strCameraTargetReg;
		GameObject target = targetName == string.Empty ? null : GameObject.Find(targetName);
		return target != null ? target : player;
	}

	void LateUpdate() {
		GameObject target = GetTarget();
		if(cameraRotationMode == CameraRotation.Quest || target == null) {
			return;
		}
		transform.position = target.transform.position;
		if(cameraRotationMode != CameraRotation.DEATH) {
			Quaternion heading = Quaternion.Euler(0, target.transform.eulerAngles.y, 0);
			transform.rotation = Quaternion.Slerp(transform.rotation, heading, Time.deltaTime * smooth.Rotation);
		}
		GetComponentInChildren<Camera>().transform.localPosition = new Vector3(0, 0, -preferredDistance);
	}

	public void DoLerpAndSlerp(Vector3 pos, float posSpeed, Quaternion rot, float rotSpeed) {
		transform.position = Vector3.Lerp(transform.position, pos, Time.deltaTime * posSpeed);
		transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * rotSpeed);
	}
}
