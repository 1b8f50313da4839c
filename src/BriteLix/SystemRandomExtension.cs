using System;
using DravatroPluginMethods;

namespace BriteLix
{
	/// <summary>
	/// Low 23 bits fill the mantissa under the exponent of 1.0f, giving [1.0, 2.0).
	/// </summary>
	public static class SystemRandomExtension
	{
		/// <summary>
		/// Quickly generates a uniform random value in the range [0.0, 1.0)
		/// using the given PRNG.
		/// </summary>
		public static float NextFloat(this Random aPrng)
		{
			Binary32 uResult = new Binary32(unchecked((UInt32)(aPrng.Next() & 8388607 | 1065353216)));
			return uResult.AsFloat - 1.0f;
		}
	}
}
