/*
 * Tracks lives up to a maximum and regains one every m_TimeBetweenLives minutes. A coroutine
 * counts down in real time, and each regained life starts a new countdown until the maximum is
 * reached. The count and the time of the last loss go into the global profile file. On load, the
 * lives regained while away are computed from the wall clock and any partial interval carries into
 * the next timer.
 */
using UnityEngine; 
using System.Collections;
using System; 
using System.IO;
using DravatroSerialization;

public class LivesManager : BaseManager
{
	private static LivesManager m_Instance;
	
	private int m_CurrentNumberOfLives = ApplicationConfig.INTEGER_FIVE;
	private int m_MaxNumberOfLives = ApplicationConfig.INTEGER_FIVE;
	private int m_TimeBetweenLives = ApplicationConfig.INTEGER_THIRTY; //Minutes
	
	/// <summary>
	/// The loss time is the start of the current regain interval, and the gain time is that start
	/// plus the interval.
	/// </summary>
	private DateTime m_LostLiveTime;
	private DateTime m_GainLiveTime;
	
	private bool m_TimerInProgress;
	
	private string m_Zero;
	
	public static LivesManager	Instance { 
		get { return m_Instance; }
	}
	
	// Init all objects
	protected override void Awake() {	
		m_Instance = this;
	}
	
	// Use this for initialization
	private void Start () {
		m_TimerInProgress = false;
		m_CurrentNumberOfLives = m_MaxNumberOfLives;
		Register();
	}
	
	// Update is called once per frame
	private void Update () {
		if (Input.GetKeyUp(KeyCode.Space)){
			GetLivesDeltaTime();
		}
		if (Input.GetKeyUp(KeyCode.A)){
			AddLive();
		}
		
		if (Input.GetKeyUp(KeyCode.Q)){
			RemoveLive();
		}
	}
	
	public void RemoveLive(){
		m_CurrentNumberOfLives--;
		if (m_CurrentNumberOfLives < 0 ){
			m_CurrentNumberOfLives = 0;	
		}
		CheckStartNewTimer();		
	}
	
	public bool CheckIfLivesRemaining() {
		return true;	
	}
	
	/// <summary>
	/// Does nothing while a timer runs, so an earlier loss keeps its schedule. Passing elapsed
	/// minutes backdates the start: with a 30-minute interval and 15 minutes given, the next life
	/// arrives in 15 minutes.
	/// </summary>
	private void CheckStartNewTimer(double i_ElapsedMinutes = 0){
		if (!m_TimerInProgress){
			m_TimerInProgress = true;
			m_LostLiveTime = DateTime.Now.AddMinutes(-i_ElapsedMinutes);
			m_GainLiveTime = m_LostLiveTime.AddMinutes(m_TimeBetweenLives);
			StartCoroutine ("AddLiveWait");
		}	
	}
	
	public IEnumerator AddLiveWait()
	{
		// The remaining wall-clock time becomes a realtimeSinceStartup deadline, which
		// Time.timeScale does not affect, so pausing with a scale of 0 does not stop regeneration.
		float l_End = Time.realtimeSinceStartup + (float)(m_GainLiveTime - DateTime.Now).TotalSeconds;
		while (Time.realtimeSinceStartup < l_End) yield return null;   //Wait, in real time
		AddLive();
	}
	
	public void AddLive() 
	{
		// Stopping the coroutine first means a direct call leaves no second pending regain;
		// clearing the flag lets the next timer start from now.
		StopCoroutine("AddLiveWait");
		m_TimerInProgress = false;
		m_CurrentNumberOfLives = Mathf.Min(m_CurrentNumberOfLives + 1, m_MaxNumberOfLives);
		if (m_CurrentNumberOfLives < m_MaxNumberOfLives) {
			CheckStartNewTimer();
		}
	}
	
	public string GetLivesDeltaTime() 
	{
		TimeSpan timeToNextLife = m_GainLiveTime - DateTime.Now;
		// Pads seconds to two digits, so 4 minutes 7 seconds reads "4:07".
		if (timeToNextLife.Seconds < ApplicationConfig.INTEGER_TEN) {
			m_Zero = "0";	
		}
		else {
			m_Zero = string.Empty;	
		}
		string returnString = timeToNextLife.Minutes + ":" + m_Zero +timeToNextLife.Seconds;
		return returnString;
		
		
	}
	
	private void CalculateLiveRegain() 
	{
		TimeSpan elapsedTime = DateTime.Now - m_LostLiveTime;
	
		// Whole intervals since the loss become lives. For example, 75 minutes with a 30-minute
		// interval gives 2 lives, and the leftover 15 minutes backdate the new timer.
		int numberOfHeartsGained = (int) Mathf.Floor((float)elapsedTime.TotalMinutes/m_TimeBetweenLives);
		m_CurrentNumberOfLives+=numberOfHeartsGained;
		if (m_CurrentNumberOfLives >= m_MaxNumberOfLives) {
			m_CurrentNumberOfLives = m_MaxNumberOfLives;
		}
		else {
			CheckStartNewTimer(elapsedTime.TotalMinutes % m_TimeBetweenLives);	
		}
	}
	
	
	// Register to profile manager
	public void Register () {
		ProfileManager.Instance.Register(new RegisteredGameData(ProfileManager.ManagerId.Lives, LoadGame, SaveGame, ResetData), ProfileManager.GlobalFiles.GlobalFile);
	}
	
	public void UnRegister () {
		ProfileManager.Instance.Unregister(ProfileManager.ManagerId.Lives , ProfileManager.GlobalFiles.GlobalFile);
	}
	
	// Data Manager stuff
	public void ResetData () {
		m_CurrentNumberOfLives = ApplicationConfig.INTEGER_FIVE;
	}
	
	public void SaveGame (BinaryWriter ao_OutputStream) {
		// The time is saved as text; LoadGame reads the count and then this string, in the same
		// order, and parses it back with DateTime.Parse.
		string savedTime = m_LostLiveTime.ToString();
		DravatroSerializer<int>.Write(ao_OutputStream, m_CurrentNumberOfLives);
		DravatroSerializer<string>.Write(ao_OutputStream, savedTime);
	}
	
	public void LoadGame (BinaryReader ao_InputStream) {
		string savedTime = string.Empty;
		
		DravatroSerializer<int>.Read(ao_InputStream, ref m_CurrentNumberOfLives);
		DravatroSerializer<string>.Read(ao_InputStream, ref savedTime);
		m_LostLiveTime = DateTime.Parse(savedTime);
		
		// Regain is computed only when lives were below the maximum at save time.
		if (m_CurrentNumberOfLives < m_MaxNumberOfLives) {
			CalculateLiveRegain();	
		}
	}
}
