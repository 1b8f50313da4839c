using UnityEngine;

/// <summary>
/// Progress of the level being played (completed or not) and the stock of Sensei Punch cards
/// (starts empty: nothing in the game grants any). It lives on the persistent ApplicationLauncher object.
/// </summary>
public class ProgressionManager : BaseManager
{
	private static ProgressionManager m_Instance;
	public static ProgressionManager Instance
	{
		get { return m_Instance; }
	}

	public bool m_LevelCompleted = false;
	public int m_SenseiPunchInv = 0;

	#region methods
	protected override void Awake()
	{
		m_Instance = this;
	}

	/// <summary>
	/// A level starts: not completed yet.
	/// </summary>
	public void Init()
	{
		m_LevelCompleted = false;
	}
	#endregion
}
