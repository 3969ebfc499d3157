using UnityEngine;

/// <summary>
/// sX, sXY ... return the vector with those parts replaced; pX, pY, pZ with the value added.
/// </summary>
public static class Vector3Extension {
	public static Vector3 sX(this Vector3 v, float x) { v.x = x; return v; }
	public static Vector3 sY(this Vector3 v, float y) { v.y = y; return v; }
	public static Vector3 sZ(this Vector3 v, float z) { v.z = z; return v; }
	public static Vector3 sXY(this Vector3 v, float x, float y) { v.x = x; v.y = y; return v; }
	public static Vector3 sXZ(this Vector3 v, float x, float z) { v.x = x; v.z = z; return v; }
	public static Vector3 sYZ(this Vector3 v, float y, float z) { v.y = y; v.z = z; return v; }
	public static Vector3 pX(this Vector3 v, float d) { v.x += d; return v; }
	public static Vector3 pY(this Vector3 v, float d) { v.y += d; return v; }
	public static Vector3 pZ(this Vector3 v, float d) { v.z += d; return v; }
}
