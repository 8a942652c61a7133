using UnityEngine;

/// <summary>
/// Eases from start to end as t runs from 0 to 1; t past 1 goes on past end.
/// </summary>
public static class Easing {
	public static float Linear(float start, float end, float t) {
		return start + (end - start) * t;
	}

	/// <summary>
	/// Backs up a little before start and overshoots end a little before settling there.
	/// </summary>
	public static float EaseInOutBack(float start, float end, float t) {
		float s = 1.70158f * 1.525f;
		float change = end - start;
		t *= 2;
		if (t < 1) {
			return change / 2 * (t * t * ((s + 1) * t - s)) + start;
		}
		t -= 2;
		return change / 2 * (t * t * ((s + 1) * t + s) + 2) + start;
	}
}
