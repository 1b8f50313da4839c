// Stand-in for Unity's RequireComponent attribute (UnityEngine): AddComponent adds these first.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type0;
		public RequireComponent(Type i_Type) { m_Type0 = i_Type; }
	}
}
