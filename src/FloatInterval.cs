/*
 * Holds a float range, stored as text "min;max" in invariant culture so ToString and Parse
 * round-trip in any locale.
 */
using UnityEngine;
using System;
using System.Globalization;

[System.Serializable]
public struct FloatInterval {

	public float min;
	public float max;

	public override string ToString() {

		return min.ToString(CultureInfo.InvariantCulture) + ";" + max.ToString(CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Needs two ';'-separated parts; extra parts are ignored, and a missing or non-numeric part
	/// throws.
	/// </summary>
	public void Parse(string str) {

		string[] s = str.Split(";".ToCharArray());

		min = Single.Parse(s[0], CultureInfo.InvariantCulture);
		max = Single.Parse(s[1], CultureInfo.InvariantCulture);
	}

	public float GetInterpolatedValue(float percentage, ValueInterpolation interpolation) {
		return GetInterpolatedValue(percentage, interpolation, 1f);
	}

	/// <summary>
	/// Linear, None and Late compute the same result: min 2, max 6, percentage 0.5, iv 1 gives 4.
	/// Other modes return 0.
	/// </summary>
	public float GetInterpolatedValue(float percentage, ValueInterpolation interpolation, float iv) {

		float fin = 0f;

		if (interpolation == ValueInterpolation.Linear)
			fin = ((max - min) * percentage + min) * iv;

		if (interpolation == ValueInterpolation.None)
			fin = ((max - min) * percentage + min) * iv;

		if (interpolation == ValueInterpolation.Late)
			fin = ((max - min) * percentage + min) * iv;

		return fin;
	}

	/// <summary>
	/// Inclusive in either order: min 5, max 1 includes 3.
	/// </summary>
	public bool Includes(float _nbr) {

		if (min <= _nbr && _nbr <= max)
			return true;
		else if (max <= _nbr && _nbr <= min)
			return true;

		return false;
	}

	public bool Includes(int _nbr) {

		if (min <= _nbr && _nbr <= max)
			return true;
		else if (max <= _nbr && _nbr <= min)
			return true;

		return false;
	}
}
