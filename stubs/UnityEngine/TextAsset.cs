// Stand-in for Unity's TextAsset (UnityEngine): the bytes of a Resources file.
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] m_Bytes;
		internal TextAsset(string i_Name, byte[] i_Bytes) { m_Name = i_Name; m_Bytes = i_Bytes; }
		public byte[] bytes { get { return (byte[])m_Bytes.Clone(); } }
		public string text { get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); } }
	}
}
