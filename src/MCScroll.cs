using UnityEngine;

// On "MasterCamera" beside MasterCamera: C or G cycles the camera modes (auto, first person,
// scroll); from any other mode (replay, quest) it goes to scroll, so two toggles give auto. The
// scroll mode zooms between LimitInner and LimitOuter.
public class MCScroll : MonoBehaviour {

	public bool enableWheelScrolling;
	public float LimitInner = 2f;
	public float LimitOuter = 30f;

	void Update() {
		if(Input.GetKeyDown(KeyCode.C) || Input.GetKeyDown(KeyCode.G)) {
			ToggleCamModes();
		}
	}

	public void ToggleCamModes() {
		MasterCamera masterCamera = GetComponent<MasterCamera>();
		switch(masterCamera.cameraRotationMode) {
		case MasterCamera.CameraRotation.ORBITALAUTO:
			masterCamera.cameraRotationMode = MasterCamera.CameraRotation.FP;
			break;
		case MasterCamera.CameraRotation.FP:
			masterCamera.cameraRotationMode = MasterCamera.CameraRotation.DEATH;
			break;
		case MasterCamera.CameraRotation.DEATH:
			masterCamera.cameraRotationMode = MasterCamera.CameraRotation.ORBITALAUTO;
			break;
		default:
			masterCamera.cameraRotationMode = MasterCamera.CameraRotation.DEATH;
			break;
		}
		enableWheelScrolling = masterCamera.cameraRotationMode == MasterCamera.CameraRotation.DEATH;
	}
}
