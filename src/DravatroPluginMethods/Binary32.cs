using System;
using System.Runtime.InteropServices;

namespace DravatroPluginMethods
{
	// The same 32 bits seen as an unsigned integer or as a float
	[StructLayout(LayoutKind.Explicit)]
	public struct Binary32
	{
		[FieldOffset(0)]
		private UInt32 m_AsUInt;
		[FieldOffset(0)]
		private float m_AsFloat;

		public Binary32(UInt32 i_Value)
		{
			m_AsFloat = 0f;
			m_AsUInt = i_Value;
		}

		public float AsFloat
		{
			get { return m_AsFloat; }
		}
	}
}
