using UnityEngine;

public static class VectorHelper {

	// ignoreHeight: compare x and z only.
	public static float Distance(Vector3 a, Vector3 b, bool ignoreHeight) {
		if(ignoreHeight) {
			return Vector3.Distance(new Vector3(a.x, 0f, a.z), new Vector3(b.x, 0f, b.z));
		}
		return Vector3.Distance(a, b);
	}
}
