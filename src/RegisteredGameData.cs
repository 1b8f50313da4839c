/*
 * Pairs an identifier with load, save and reset callbacks for saved game data. The two full
 * constructors differ only in taking the id as a string or as a ProfileManager.ManagerId, which is
 * stored by its name.
 */
using System.IO;

public class RegisteredGameData {

	public string managerId;
	public Callback<BinaryReader> m_loadFunction;
	public Callback<BinaryWriter> m_saveFunction;
	public Callback m_resetFunction;
	
	public RegisteredGameData( string id, Callback<BinaryReader> load, Callback<BinaryWriter> save, Callback reset)
	{
		// Logs at most one warning, for the first null callback in load, save, reset order; with
		// load and save both null only the load warning appears. The object is built either way.
		if(load==null)
		{
			UnityEngine.Debug.LogWarning("Load callback is null!");
		}
		else if(save==null)
		{
			UnityEngine.Debug.LogWarning("Save callback is null!");
		}
		else if(reset==null)
		{
			UnityEngine.Debug.LogWarning("Reset callback is null!");
		}

		managerId = id;
		m_loadFunction = load;
		m_saveFunction = save;
		m_resetFunction = reset;
	}
	
	public RegisteredGameData ()
	{

	}
	
	public RegisteredGameData( ProfileManager.ManagerId id, Callback<BinaryReader> load, Callback<BinaryWriter> save, Callback reset)
	{
		if(load==null)
		{
			UnityEngine.Debug.LogWarning("Load callback is null!");
		}
		else if(save==null)
		{
			UnityEngine.Debug.LogWarning("Save callback is null!");
		}
		else if(reset==null)
		{
			UnityEngine.Debug.LogWarning("Reset callback is null!");
		}
		
		managerId = id.ToString();
		m_loadFunction = load;
		m_saveFunction = save;
		m_resetFunction = reset;
	}
	
}
