using UnityEngine;

[System.Serializable]
public struct IntInterval {

	public int min;
	public int max;

	public IntInterval(int min, int max) {

		this.min = min;
		this.max = max;
	}

	/// <summary>
	/// The int between min and max at percentage, truncated, as FloatInterval gives it:
	/// Linear, None and Late take the linear formula, and any other mode gives 0.
	/// </summary>
	public int GetInterpolatedValue(float percentage, ValueInterpolation interpolation) {

		return (int)new FloatInterval { min = min, max = max }.GetInterpolatedValue(percentage, interpolation);
	}
}
