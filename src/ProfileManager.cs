using System.Collections.Generic;
using System.IO;
using UnityEngine;

// Saves the data of the registered managers: each file (under Application.persistentDataPath) holds one block a manager
public class ProfileManager : MonoBehaviour
{
	public enum ManagerId
	{
		CurrentUser,
		Lives,
	}

	public enum UserFiles
	{
		UserFile,
	}

	public enum GlobalFiles
	{
		GlobalFile,
	}

	private static ProfileManager s_Instance;
	public static ProfileManager Instance
	{
		get { return s_Instance; }
	}

	// file -> manager id -> saved block
	private Dictionary<string, Dictionary<string, byte[]>> m_Blocks = new Dictionary<string, Dictionary<string, byte[]>>();
	// file -> manager id -> registered manager
	private Dictionary<string, Dictionary<string, RegisteredGameData>> m_Managers = new Dictionary<string, Dictionary<string, RegisteredGameData>>();

	void Awake()
	{
		s_Instance = this;
	}

	void OnDestroy()
	{
		if (s_Instance == this)
		{
			s_Instance = null;
		}
	}

	void OnApplicationPause(bool i_Paused)
	{
		if (i_Paused)
		{
			SaveAllFiles();
		}
	}

	void OnApplicationQuit()
	{
		SaveAllFiles();
	}

	public void Register(RegisteredGameData i_Data, UserFiles i_File)
	{
		Register(i_Data, i_File.ToString());
	}

	public void Register(RegisteredGameData i_Data, GlobalFiles i_File)
	{
		Register(i_Data, i_File.ToString());
	}

	public void Unregister(ManagerId i_Id, UserFiles i_File)
	{
		GetManagers(i_File.ToString()).Remove(i_Id.ToString());
	}

	public void Unregister(ManagerId i_Id, GlobalFiles i_File)
	{
		GetManagers(i_File.ToString()).Remove(i_Id.ToString());
	}

	public void SavePartialFile(UserFiles i_File, ManagerId i_Id)
	{
		SaveBlock(i_File.ToString(), i_Id.ToString());
		WriteFile(i_File.ToString());
	}

	public void SaveAllFiles()
	{
		foreach (string l_File in m_Managers.Keys)
		{
			foreach (string l_Id in m_Managers[l_File].Keys)
			{
				SaveBlock(l_File, l_Id);
			}
			WriteFile(l_File);
		}
	}

	// Loads the manager's saved block, or resets it when it has none
	private void Register(RegisteredGameData i_Data, string i_File)
	{
		GetManagers(i_File)[i_Data.managerId] = i_Data;
		byte[] l_Block;
		if (GetBlocks(i_File).TryGetValue(i_Data.managerId, out l_Block))
		{
			using (BinaryReader l_Reader = new BinaryReader(new MemoryStream(l_Block)))
			{
				i_Data.m_loadFunction(l_Reader);
			}
		}
		else
		{
			i_Data.m_resetFunction();
		}
	}

	private void SaveBlock(string i_File, string i_Id)
	{
		RegisteredGameData l_Data;
		if (GetManagers(i_File).TryGetValue(i_Id, out l_Data))
		{
			MemoryStream l_Stream = new MemoryStream();
			using (BinaryWriter l_Writer = new BinaryWriter(l_Stream))
			{
				l_Data.m_saveFunction(l_Writer);
			}
			GetBlocks(i_File)[i_Id] = l_Stream.ToArray();
		}
	}

	private Dictionary<string, RegisteredGameData> GetManagers(string i_File)
	{
		Dictionary<string, RegisteredGameData> l_Managers;
		if (!m_Managers.TryGetValue(i_File, out l_Managers))
		{
			l_Managers = new Dictionary<string, RegisteredGameData>();
			m_Managers.Add(i_File, l_Managers);
		}
		return l_Managers;
	}

	// The blocks of the file, read from the disk the first time
	private Dictionary<string, byte[]> GetBlocks(string i_File)
	{
		Dictionary<string, byte[]> l_Blocks;
		if (!m_Blocks.TryGetValue(i_File, out l_Blocks))
		{
			l_Blocks = new Dictionary<string, byte[]>();
			if (File.Exists(GetPath(i_File)))
			{
				using (BinaryReader l_Reader = new BinaryReader(File.OpenRead(GetPath(i_File))))
				{
					for (int i = l_Reader.ReadInt32(); i > 0; i--)
					{
						string l_Id = l_Reader.ReadString();
						l_Blocks[l_Id] = l_Reader.ReadBytes(l_Reader.ReadInt32());
					}
				}
			}
			m_Blocks.Add(i_File, l_Blocks);
		}
		return l_Blocks;
	}

	private void WriteFile(string i_File)
	{
		Dictionary<string, byte[]> l_Blocks = GetBlocks(i_File);
		Directory.CreateDirectory(Application.persistentDataPath);
		using (BinaryWriter l_Writer = new BinaryWriter(File.Create(GetPath(i_File))))
		{
			l_Writer.Write(l_Blocks.Count);
			foreach (KeyValuePair<string, byte[]> l_Block in l_Blocks)
			{
				l_Writer.Write(l_Block.Key);
				l_Writer.Write(l_Block.Value.Length);
				l_Writer.Write(l_Block.Value);
			}
		}
	}

	private static string GetPath(string i_File)
	{
		return Path.Combine(Application.persistentDataPath, i_File + ".sav");
	}
}
