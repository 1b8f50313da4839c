// Stand-in for Unity's RequireComponent attribute (UnityEngine): AddComponent adds these first.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type i_Type) { m_Type0 = i_Type; }
		public RequireComponent(Type i_Type0, Type i_Type1) { m_Type0 = i_Type0; m_Type1 = i_Type1; }
		public RequireComponent(Type i_Type0, Type i_Type1, Type i_Type2) { m_Type0 = i_Type0; m_Type1 = i_Type1; m_Type2 = i_Type2; }
	}
}
