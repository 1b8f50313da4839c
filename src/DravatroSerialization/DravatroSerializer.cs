using System;
using System.Collections.Generic;
using System.IO;

namespace DravatroSerialization
{
	// Single values: int, bool, string, int[]
	public static class DravatroSerializer<T>
	{
		public static void Write(BinaryWriter i_Writer, T i_Value)
		{
			object l_Value = i_Value;
			if (typeof(T) == typeof(int))
			{
				i_Writer.Write((int)l_Value);
			}
			else if (typeof(T) == typeof(bool))
			{
				i_Writer.Write((bool)l_Value);
			}
			else if (typeof(T) == typeof(string))
			{
				i_Writer.Write((string)l_Value ?? string.Empty);
			}
			else if (typeof(T) == typeof(int[]))
			{
				int[] l_Array = (int[])l_Value;
				i_Writer.Write(l_Array == null ? -1 : l_Array.Length);
				if (l_Array != null)
				{
					foreach (int l_Item in l_Array)
					{
						i_Writer.Write(l_Item);
					}
				}
			}
			else
			{
				throw new NotSupportedException("DravatroSerializer cannot write " + typeof(T));
			}
		}

		public static void Read(BinaryReader i_Reader, ref T o_Value)
		{
			object l_Value;
			if (typeof(T) == typeof(int))
			{
				l_Value = i_Reader.ReadInt32();
			}
			else if (typeof(T) == typeof(bool))
			{
				l_Value = i_Reader.ReadBoolean();
			}
			else if (typeof(T) == typeof(string))
			{
				l_Value = i_Reader.ReadString();
			}
			else if (typeof(T) == typeof(int[]))
			{
				int l_Length = i_Reader.ReadInt32();
				int[] l_Array = l_Length < 0 ? null : new int[l_Length];
				for (int i = 0; i < l_Length; i++)
				{
					l_Array[i] = i_Reader.ReadInt32();
				}
				l_Value = l_Array;
			}
			else
			{
				throw new NotSupportedException("DravatroSerializer cannot read " + typeof(T));
			}
			o_Value = (T)l_Value;
		}
	}

	// Lists: count then each item
	public static class DravatroSerializer<TList, TItem> where TList : ICollection<TItem>, new()
	{
		public static void Write(BinaryWriter i_Writer, TList i_List)
		{
			i_Writer.Write(i_List == null ? 0 : i_List.Count);
			if (i_List != null)
			{
				foreach (TItem l_Item in i_List)
				{
					DravatroSerializer<TItem>.Write(i_Writer, l_Item);
				}
			}
		}

		public static void Read(BinaryReader i_Reader, ref TList o_List)
		{
			o_List = new TList();
			for (int i = i_Reader.ReadInt32(); i > 0; i--)
			{
				TItem l_Item = default(TItem);
				DravatroSerializer<TItem>.Read(i_Reader, ref l_Item);
				o_List.Add(l_Item);
			}
		}
	}

	// Dictionaries: count then each key and value
	public static class DravatroSerializer<TDict, TKey, TValue> where TDict : IDictionary<TKey, TValue>, new()
	{
		public static void Write(BinaryWriter i_Writer, TDict i_Dictionary)
		{
			i_Writer.Write(i_Dictionary == null ? 0 : i_Dictionary.Count);
			if (i_Dictionary != null)
			{
				foreach (KeyValuePair<TKey, TValue> l_Pair in i_Dictionary)
				{
					DravatroSerializer<TKey>.Write(i_Writer, l_Pair.Key);
					DravatroSerializer<TValue>.Write(i_Writer, l_Pair.Value);
				}
			}
		}

		public static void Read(BinaryReader i_Reader, ref TDict o_Dictionary)
		{
			o_Dictionary = new TDict();
			for (int i = i_Reader.ReadInt32(); i > 0; i--)
			{
				TKey l_Key = default(TKey);
				TValue l_Value = default(TValue);
				DravatroSerializer<TKey>.Read(i_Reader, ref l_Key);
				DravatroSerializer<TValue>.Read(i_Reader, ref l_Value);
				o_Dictionary[l_Key] = l_Value;
			}
		}
	}
}
