using System;
using UnityEngine;

public class DravatroCurves
{
	// One curve per axis (a missing curve is linear)
	[Serializable]
	public struct Vector3Curves
	{
		public AnimationCurve x;
		public AnimationCurve y;
		public AnimationCurve z;
	}

	// One curve per channel (a missing curve is linear)
	[Serializable]
	public struct ColorCurves
	{
		public AnimationCurve r;
		public AnimationCurve g;
		public AnimationCurve b;
		public AnimationCurve a;
	}
}
