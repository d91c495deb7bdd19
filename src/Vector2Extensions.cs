using UnityEngine;

public static class Vector2Extensions {
	/// <summary>
	/// The same bounds apply to both axes; for example (-2, 5) clamped to 0..1 gives (0, 1).
	/// </summary>
	public static Vector2 Clamp(this Vector2 source, float min, float max) {
		Vector2 result = Vector2.zero;
		result.x = Mathf.Clamp( source.x, min, max );
		result.y = Mathf.Clamp( source.y, min, max );
		return result;
	}
	
	public static Vector2 Clamp01(this Vector2 source) {
		Vector2 result = Vector2.zero;
		result.x = Mathf.Clamp01( source.x );
		result.y = Mathf.Clamp01( source.y );
		return result;
	}
	
	/// <summary>
	/// Scaled to fit inside bounds keeping its aspect: first to the width of bounds, then down to
	/// its height when still too tall; for example (100, 200) in (60, 60) gives (30, 60).
	/// </summary>
	public static Vector2 Constrain(this Vector2 source, Vector2 bounds) {
		Vector2 result = source;
		float ratio = result.x / bounds.x;
		result.x /= ratio;
		result.y /= ratio;
		if ( result.y > bounds.y ) {
			ratio = result.y / bounds.y;
			result.x /= ratio;
			result.y /= ratio;
		}
		return result;
	}
}
