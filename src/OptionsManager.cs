using UnityEngine;

/// <summary>
/// Player options kept in the PlayerPrefs (full volume until set). It lives on the persistent ApplicationLauncher object.
/// </summary>
public class OptionsManager : BaseManager
{
	private static OptionsManager m_Instance;
	public static OptionsManager Instance
	{
		get { return m_Instance; }
	}

	public float MusicVolume
	{
		get { return PlayerPrefs.GetFloat("MusicVolume", 1f); }
	}

	public float SFXVolume
	{
		get { return PlayerPrefs.GetFloat("SFXVolume", 1f); }
	}

	#region methods
	protected override void Awake()
	{
		m_Instance = this;
	}
	#endregion
}
