using UnityEngine;

public partial class HurtleLander {

	/// <summary>
	/// Writes into hit the point where segment p1-p2 crosses segment p3-p4, and leaves hit as it
	/// was when they are parallel or do not reach each other. The sums run in double: the callers
	/// stretch p2 by 100000, and float products of that size would blur the crossing point.
	/// </summary>
	void FindIntersect(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4, ref Vector2 hit) {
		double d1x = (double)p2.x - p1.x;
		double d1y = (double)p2.y - p1.y;
		double d2x = (double)p4.x - p3.x;
		double d2y = (double)p4.y - p3.y;
		double denominator = d1x * d2y - d1y * d2x;
		if (denominator == 0) {
			return;
		}
		// p1 + s * d1 = p3 + u * d2, solved with cross products; both segments need 0 <= s, u <= 1.
		double ex = (double)p3.x - p1.x;
		double ey = (double)p3.y - p1.y;
		double s = (ex * d2y - ey * d2x) / denominator;
		double u = (ex * d1y - ey * d1x) / denominator;
		if (s < 0 || s > 1 || u < 0 || u > 1) {
			return;
		}
		hit = new Vector2((float)(p1.x + s * d1x), (float)(p1.y + s * d1y));
	}
}
