// Stand-in for Fabric's TimelineComponent (audio middleware): its TimelineParameter is a component that keeps the value the game sets.
using UnityEngine;

namespace Fabric
{
	public class TimelineComponent : MonoBehaviour
	{
		public class TimelineParameter : MonoBehaviour
		{
			public float Value { get; private set; }

			public void SetValue(float i_Value)
			{
				Value = i_Value;
			}
		}
	}
}
