// Stand-in for Unity's HideInInspector attribute (UnityEngine): hides a field from the inspector.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}
}
