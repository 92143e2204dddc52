/*
 * Static helpers for signed random values, range mapping, approximate comparisons, easing,
 * XZ-plane conversion, decibels, Bezier points and screen metrics. Interpolate dispatches an
 * InterpolationType to the easing methods here, or to the CurveHelper curves once that singleton
 * is cached.
 */
using UnityEngine;

public static class Mathm {
	/// <summary>
	/// Picks a sign with roughly even odds, then draws from min..max or from the mirror -max..-min,
	/// so for (2, 5) results fall in 2..5 or -5..-2 and never between -2 and 2.
	/// </summary>
	public static float RandomExclusiveRange(float min, float max) {
		float tempVal = Random.value;
		if (tempVal > 0.5f)
			tempVal = Random.Range(min, max);
		else
			tempVal = Random.Range(-max, -min);
		return tempVal;
	}
	public static float RandomExclusiveRange(MinMax range) {
		float tempVal = Random.value;
		if (tempVal > 0.5f)
			tempVal = Random.Range(range.min, range.max);
		else
			tempVal = Random.Range(-range.max, -range.min);
		return tempVal;
	}
	public static float RandomExclusiveRange(MinMax range, int forcedSign) {
		float tempVal;
		// Zero or any positive forcedSign selects the positive range; only negative values select
		// the mirror.
		if (forcedSign >= 0)
			tempVal = Random.Range(range.min, range.max);
		else
			tempVal = Random.Range(-range.max, -range.min);
		return tempVal;
	}
	public static float PingPong(float value, float min, float max) {
		// Offsets Unity's 0..length ping-pong by min; for value 7, min 2, max 5 the inner call
		// gives 1, so the result is 3.
		return Mathf.PingPong(value, max - min) + min;
	}
	public static bool Approx(float val, float about, float range) {
		float temp = val - about;
		// True only when the absolute difference is strictly below range, so a range of zero never
		// matches.
		return ((temp > 0) ? temp : -temp) < range;
	}
	public static float Abs(float val) {
		return val > 0 ? val : -val;
	}
	public static bool Between(float value, float min, float max, bool inclusive) {
		if (inclusive) {
			if (value >= min && value <= max)
				return true;
			else
				return false;
		} else {
			if (value > min && value < max)
				return true;
			else
				return false;
		}
	}
	/// <summary>
	/// Compares the value with a threshold.
	/// 
	/// A value of 
	/// 1   = Value is higher than threshold
	/// 0   = Value is within threshold -+ deviation
	/// -1  = Value is lower than threshold
	/// </summary>
	/// <param name="value">Float value, e.g. 3.0</param>
	/// <param name="threshold">The threshold we want to compare to, e.g. 5.0</param>
	/// <param name="deviation">The deviation the value can differ from the threshold</param>
	public static int CompareThreshold(this float value, float threshold, float deviation) {
		// For 3.0 against 5.0 with deviation 1 the band is 4..6 and the result is -1; both band
		// edges count as inside. A NaN value fails all three tests and reaches the logged error,
		// returning 2.
		var max = threshold + deviation;
		var min = threshold - deviation;
		if (value > max) {
			return 1;
		} else if (Between(value, min, max, true)) {
			return 0;
		} else if (value < min) {
			return -1;
		} else {
			Debug.LogError("This should not happen");
			return 2;
		}
	}
	/// <summary>
	/// Compares the value with two levels (min and max).
	/// 
	/// A value of 
	/// 1   = Value is higher than max
	/// 0   = Value is within max & min
	/// -1  = Value is lower than min
	/// </summary>
	/// <param name="value">Float value, e.g. 3.0</param>
	/// <param name="min">The lower level</param>
	/// <param name="max">The upper level</param>
	public static int CompareLevel(this float value, float min, float max) {
		// Same three-way test as CompareThreshold, with the band taken directly from min and max.
		var levelMax = max;
		var levelMin = min;
		if (value > levelMax) {
			return 1;
		} else if (Between(value, levelMin, levelMax, true)) {
			return 0;
		} else if (value < levelMin) {
			return -1;
		} else {
			Debug.LogError("This should not happen");
			return 2;
		}
	}
	public static float Normalize(float val, float min, float max) {
		// 15 in 10..20 gives 0.5; values outside the range give fractions below 0 or above 1.
		return (val - min) / (max - min);
	}
	public static float DeNormalize(float val, float min, float max) {
		return min + val * (max - min);
	}
	public static float DeNormalize(float val, MinMax minMax) {
		return minMax.min + val * (minMax.max - minMax.min);
	}
	public static float EvaluateCurve(float val, AnimationCurve curve, float min, float max) {
		// The curve is sampled on its 0..1 domain and its output read as a fraction of the same
		// range, so a straight curve from (0,0) to (1,1) returns val unchanged.
		float normalized = Normalize(val, min, max);
		float evaluated = curve.Evaluate(normalized);
		float denormalized = DeNormalize(evaluated, min, max);
		return denormalized;
	}
	public static float ClampAngle(float angle, float min, float max) {
		// convert X to -180/+180 range if it isn't.
		if (angle < 90 || angle > 270) {
			if (angle > 180)
				angle -= 360;
			if (max > 180)
				max -= 360;
			if (min > 180)
				min -= 360;
		}
		angle = Mathf.Clamp(angle, min, max);
		if (angle < 0) angle += 360;
		return angle;
	}
	public static bool Approx(Vector3 val, Vector3 about, float range) {
		// Squared distance against squared range avoids a square root.
		return ((val - about).sqrMagnitude < range * range);
	}
	public static bool Approx(Vector3 val, Vector3 about) {
		return Approx(val, about, 0.01f);
	}
	public static bool ApproxXZ(Vector3 val, Vector3 about, float range) {
		Vector2 val2 = new Vector2(val.x, val.z);
		Vector2 about2 = new Vector2(about.x, about.z);
		return Approx(val2, about2, range);
	}
	public static bool IsZero(Vector3 val, float range) {
		return ((val - ValueHash.Vector3Zero).sqrMagnitude < range * range);
	}
	public static bool Approx(Vector2 val, Vector2 about, float range) {
		return ((val - about).sqrMagnitude < range * range);
	}
	public static float Hermite(float start, float end, float value) {
		// Blends with 3v²−2v³, easing in and out.
		return Mathf.Lerp(start, end, value * value * (3.0f - 2.0f * value));
	}
	public static float Sinerp(float start, float end, float value) {
		// Quarter sine: fast start, slow finish.
		return Mathf.Lerp(start, end, Mathf.Sin(value * Mathf.PI * 0.5f));
	}
	public static float Coserp(float start, float end, float value) {
		// Inverted quarter cosine: slow start, fast finish.
		return Mathf.Lerp(start, end, 1.0f - Mathf.Cos(value * Mathf.PI * 0.5f));
	}
	public static float SlerpLow(float start, float end, float value) {
		// Here value is in start..end units and becomes a 0..1 fraction t; the blend 1−√(1−t²)
		// follows a quarter circle that starts slowly.
		return Mathf.Lerp(start, end, 1.0f - Mathf.Sin(Mathf.Acos(Mathf.InverseLerp(start, end, value))));
	}
	public static float SlerpHigh(float start, float end, float value) {
		// With t the clamped fraction of value between start and end, sin(acos(1−t)) equals
		// √(1−(1−t)²), rising fast and flattening near end.
		float a = 1.0f - Mathf.InverseLerp(start, end, value);
		float b = Mathf.Acos(a);
		return Mathf.Lerp(start, end, Mathf.Sin(b));
	}
	public static float SmoothStep(float start, float end, float value) {
		// value is clamped into start..end and turned into a fraction t; the returned 3t²−2t³ is a
		// 0..1 number, not a point between start and end.
		value = Mathf.Clamp(value, start, end);
		var sq = (value - start) / (end - start);
		var v1 = (value - start) / (end - start);
		return -2 * sq * sq * sq + 3 * v1 * v1;
	}
	public static float Berp(float start, float end, float value) {
		value = Mathf.Clamp01(value);
		// The sine swing shrinks as (1−value)^2.2 falls to zero, so value 0 yields start and value
		// 1 yields exactly end.
		value = (Mathf.Sin(value * Mathf.PI * (0.2f + 2.5f * value * value * value)) * Mathf.Pow(1f - value, 2.2f) + value) * (1f + (1.2f * (1f - value)));
		return start + (end - start) * value;
	}
	public static float Bounce(float val) {
		// Uses only val; the (1−val) factor damps the oscillation to zero at val 1.
		return Mathf.Abs(Mathf.Sin(6.28f * (val + 1f) * (val + 1f)) * (1f - val));
	}
	public static Vector3 Vector2ToXZPlane(Vector2 vector) {
		return new Vector3(vector.x, 0.0f, vector.y);
	}
	public static Vector2 XZPlane(Vector3 vector) {
		return new Vector2(vector.x, vector.z);
	}
	public static Vector3 Vector2ToXZPlane(Vector2 vector, float y) {
		return new Vector3(vector.x, y, vector.y);
	}
	public static float Interpolate(float start, float end, float value, InterpolationType interpolationType) {
		// SlerpLow, SlerpHigh and SmoothStep read value in start..end units, the other cases a
		// 0..1 fraction; Bounce ignores start and end.
		switch (interpolationType) {
			case InterpolationType.Berp:
				return Berp(start, end, value);
			case InterpolationType.Coserp:
				return Coserp(start, end, value);
			case InterpolationType.Hermite:
				return Hermite(start, end, value);
			case InterpolationType.Linear:
				return Mathf.Lerp(start, end, value);
			case InterpolationType.Sinerp:
				return Sinerp(start, end, value);
			case InterpolationType.SlerpHigh:
				return SlerpHigh(start, end, value);
			case InterpolationType.SlerpLow:
				return SlerpLow(start, end, value);
			case InterpolationType.SmoothStep:
				return SmoothStep(start, end, value);
			case InterpolationType.Bounce:
				return Bounce(value);
			case InterpolationType.EaseInEaseOut:
				// ExistsNoSearch never searches the scene, so these curves are used only once
				// CurveHelper has been cached, otherwise the result is linear. When start exceeds
				// end the curve is read backwards with 1−value, and its output is returned as is,
				// not mapped into start..end.
				if (Singleton<CurveHelper>.ExistsNoSearch) {
					if (start > end)
						return Singleton<CurveHelper>.Instance.easeInEaseOut.Evaluate(1f - value);
					else
						return Singleton<CurveHelper>.Instance.easeInEaseOut.Evaluate(value);
				} else
					return Mathf.Lerp(start, end, value);
			case InterpolationType.BigEaseInSmallEaseOut:
				if (Singleton<CurveHelper>.ExistsNoSearch) {
					if (start > end)
						return Singleton<CurveHelper>.Instance.bigEaseInSmallEaseOut.Evaluate(1f - value);
					else
						return Singleton<CurveHelper>.Instance.bigEaseInSmallEaseOut.Evaluate(value);
				} else
					return Mathf.Lerp(start, end, value);
			case InterpolationType.SCurve:
				if (Singleton<CurveHelper>.ExistsNoSearch) {
					if (start > end)
						return Singleton<CurveHelper>.Instance.sCurve.Evaluate(1f - value);
					else
						return Singleton<CurveHelper>.Instance.sCurve.Evaluate(value);
				} else
					return Mathf.Lerp(start, end, value);
			case InterpolationType.BigInOutFastMid:
				if (Singleton<CurveHelper>.ExistsNoSearch) {
					if (start > end)
						return Singleton<CurveHelper>.Instance.bigInOutFastMid.Evaluate(1f - value);
					else
						return Singleton<CurveHelper>.Instance.bigInOutFastMid.Evaluate(value);
				} else
					return Mathf.Lerp(start, end, value);
			default:
				return 1f;
		}
	}
	public static float MagnitudeXZ(Vector3 vector) {
		return new Vector2(vector.x, vector.z).magnitude;
	}
	public static Vector3 GetIndexSafe(this Vector3[] vectors, int index) {
		// Any index past the end falls back to the first element.
		if (vectors.Length >= index + 1) {
			return vectors[index];
		} else {
			return vectors[0];
		}
	}
	/// <summary>
	/// Get decibel from amplitude
	/// </summary>
	/// <param name="value">The amplitude</param>
	public static float AmplitudeToDecibel(float value) {
		// Amplitude 1 gives 0 dB, 0.5 about -6 dB, and 0 negative infinity.
		return 20f * Mathf.Log10(value);
	}
	/// <summary>
	/// Get amplitude from decibel
	/// </summary>
	/// <param name="value">The decibel</param>
	public static float DecibelToAmplitude(float value) {
		// -20 dB gives 0.1; 0 dB gives 1.
		return Mathf.Pow(10, value / 20);
	}
	public static Vector2 QuadraticBezier(Vector2 start, Vector2 anchor, Vector2 end, float t) {
		// t of 0 gives start, 1 gives end, and 0.5 a quarter start, half anchor and quarter end.
		return (1 - t) * (1 - t) * start + 2 * (1 - t) * t * anchor + t * t * end;
	}
	public static Vector3 QuadraticBezier(Vector3 start, Vector3 anchor, Vector3 end, float t) {
		return (1 - t) * (1 - t) * start + 2 * (1 - t) * t * anchor + t * t * end;
	}
	public static AspectRatio GetAspectRatio() {
		if (Camera.main != null) {
			// 16:10 is tested first with the tightest tolerance; 4:3 matches aspects from 1.32 to
			// 1.34. Without a main camera the result is 16:9.
			if (Camera.main.aspect.CompareThreshold(1.6f, 0.001f) == 0) {
				return AspectRatio.Sixteen_Ten;
			} else if (Camera.main.aspect.CompareThreshold(1.77777777778f, 0.01f) == 0) {
				return AspectRatio.Sixteen_Nine;
			} else if (Camera.main.aspect.CompareThreshold(1.33f, 0.01f) == 0) {
				return AspectRatio.Four_Three;
			} else {
				return AspectRatio.Other;
			}
		}
		return AspectRatio.Sixteen_Nine;
	}
	public static float InchToMeters(float inch) {
		return inch * 0.0254f;
	}
	/// <summary>
	/// Calculate physical screen height in meters. E.g. used to make sure 
	/// that the crosshair will have the same size on different devices.
	/// </summary>
	public static float GetPhysicalScreenHeight() {
		// Unity reports dpi 0 when unknown, so this returns 0 instead of dividing; 1080 pixels at
		// 432 dpi is 2.5 inches, 0.0635 m.
		if (Screen.dpi <= 0.00000001f)
			return 0;
		return InchToMeters(Screen.height / Screen.dpi);
	}
}
