// Stand-in for Unity's Touch (UnityEngine): one finger on the screen; the host builds them.
namespace UnityEngine
{
	public struct Touch
	{
		public Touch(int i_FingerId, Vector2 i_Position, Vector2 i_DeltaPosition, TouchPhase i_Phase, int i_TapCount)
		{
			fingerId = i_FingerId; position = i_Position; deltaPosition = i_DeltaPosition; phase = i_Phase; tapCount = i_TapCount;
		}
		public int fingerId { get; }
		public Vector2 position { get; }
		public Vector2 deltaPosition { get; }
		public TouchPhase phase { get; }
		public int tapCount { get; }
	}
}
