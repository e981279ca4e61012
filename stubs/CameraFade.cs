// Stand-in for CameraFade, a full-screen colour fade: nothing is drawn; it only keeps the fade asked for.
using UnityEngine;

public static class CameraFade {
	public static Color color;
	public static bool isFadeIn;
	public static float duration;

	public static void StartAlphaFade(Color newColor, bool isFadeIn, float duration) {
		color = newColor;
		CameraFade.isFadeIn = isFadeIn;
		CameraFade.duration = duration;
	}
}
