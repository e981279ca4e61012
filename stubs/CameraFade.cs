// Stand-in for CameraFade, a full-screen colour fade: nothing is drawn; it only keeps the colour
// asked for.
using UnityEngine;

public static class CameraFade {
	public static Color color;

	public static void StartAlphaFade(Color newColor, bool isFadeIn, float duration) {
		color = newColor;
	}
}
