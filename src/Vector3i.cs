/*
 * Holds a whole-number x, y, z position, and an explicit cast turns it into a float Vector3.
 */
using UnityEngine;

// Integer grid position (terrain sectors).
public struct Vector3i {

	public int x, y, z;

	public Vector3i(int x, int y, int z) {
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static explicit operator Vector3(Vector3i v) {
		return new Vector3(v.x, v.y, v.z);
	}
}
