/*
 * Lookup-table sine and circle helpers, shared by the game's scripts. All angles are in radians.
 * It is a global class so that it wins over System.Math in files that use System.
 */
using UnityEngine;

public static class Math {
	private const int TableSize = 4096;
	private static float[] sinTable;

	/// <summary>
	/// Fills the sine table once; later calls do nothing.
	/// </summary>
	public static void SetupLookupTables() {
		if (sinTable != null) {
			return;
		}
		float[] table = new float[TableSize + 1];
		for (int i = 0; i <= TableSize; i++) {
			table[i] = Mathf.Sin(i * 2.0f * Mathf.PI / TableSize);
		}
		sinTable = table;
	}

	/// <summary>
	/// Sine of any angle, wrapped into one turn and read from the table between its two nearest
	/// entries.
	/// </summary>
	public static float Sin(float a) {
		SetupLookupTables();
		double position = a * (TableSize / (2.0 * System.Math.PI));
		double turns = System.Math.Floor(position / TableSize);
		position -= turns * TableSize;
		int i = (int)position;
		if (i >= TableSize) {
			i = TableSize - 1;
		}
		float fraction = (float)(position - i);
		return sinTable[i] + (sinTable[i + 1] - sinTable[i]) * fraction;
	}

	/// <summary>
	/// Angle of (x, y) from +x toward +y.
	/// </summary>
	public static float GetAngle(float x, float y) {
		return Mathf.Atan2(y, x);
	}

	public static float GetAngle(Vector3 v) {
		return Mathf.Atan2(v.y, v.x);
	}

	/// <summary>
	/// The point at angle a and radius r, measured as GetAngle does: from +x toward +y.
	/// </summary>
	public static Vector3 Point3OnCircle(float a, float r) {
		return new Vector3(r * Mathf.Cos(a), r * Mathf.Sin(a), 0);
	}

	/// <summary>
	/// The point at angle a and radius r measured from +y toward +x, so a quarter turn added to a
	/// ground angle gives a velocity along the ground.
	/// </summary>
	public static Vector2 Point2OnCircle(float a, float r) {
		return new Vector2(r * Mathf.Sin(a), r * Mathf.Cos(a));
	}

	/// <summary>
	/// A random unit vector in the x, y plane.
	/// </summary>
	public static Vector3 RandomPointOnCircle() {
		return Point3OnCircle(Random.value * 2.0f * Mathf.PI, 1.0f);
	}

	/// <summary>
	/// A random point no further than 1 from the origin, picked evenly from the ball.
	/// </summary>
	public static Vector3 GetRandomPointInsideSphere() {
		Vector3 p;
		do {
			p = new Vector3(Random.value * 2 - 1, Random.value * 2 - 1, Random.value * 2 - 1);
		} while (p.sqrMagnitude > 1);
		return p;
	}

	/// <summary>
	/// -1 or 1, with even odds.
	/// </summary>
	public static float RandomNegativePositive() {
		return Random.value < 0.5f ? -1.0f : 1.0f;
	}
}
