/*
 * Keeps the player's progress: the best score and star count per level index, the highest
 * completed level, redeemed avatar codes, the chosen avatar and a full-game flag. The single
 * instance registers with ProfileManager in Start, and ProfileManager then drives LoadGame,
 * SaveGame and ResetData on the user file. RegisterHighScore is the main path. It raises the
 * stored maxima and advances the highest level. It then sends achievement notices for certain
 * levels and star totals, submits area and total score sums to Play Games leaderboards, and
 * finally saves the user file.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using DravatroSerialization;

/// <summary>
/// For miscelanious data that doesn't corrospond to any manager or specified manager
/// </summary>

public class CurrentUserManager : MonoBehaviour {
	/// <summary>
	/// Set by the first Awake; any later instance destroys its own GameObject instead.
	/// </summary>
	private static CurrentUserManager m_Instance;
	
	/// <summary>
	/// -1 means no level chosen yet; SetLevelToPlay and LoadGame overwrite it.
	/// </summary>
	private int m_LastPlayedLevel = -1;
	/// <summary>
	/// -1 means nothing completed. RegisterHighScore compares it with level indices, and
	/// SelectAvatar passes it to CardManager to decide which avatars are available.
	/// </summary>
	private int m_HighestSuccessedLevel = -1;
	
	/// <summary>
	/// Volcano, City and Doom each cover 20 level indices and Final covers the rest; Total spans
	/// every index. GetAreaForLevel, GetAggregateScore and GetLeaderboardId all switch on these
	/// values.
	/// </summary>
	private enum Leaderboards {
		Volcano = 0,
		City,
		Doom,
		Final,
		Total
	}
	
	// used to unlock new levels that were succesful
	private bool m_UnlockLevelFX = false;
	/// <summary>
	/// RegisterHighScore sets this when a new highest level is recorded; the setter lets callers
	/// clear it after reacting.
	/// </summary>
	public bool UnlockLevelFX {
		get { return m_UnlockLevelFX; }
		set { m_UnlockLevelFX = value; }
	}
	
	/// <summary>
	/// Both maps are keyed by level index and only ever raised, never lowered, by
	/// RegisterHighScore; ResetData empties them and SaveGame/LoadGame persist them.
	/// </summary>
	private Dictionary<int,int> m_HighScore = new Dictionary<int, int>();
	private Dictionary<int,int> m_HighStars = new Dictionary<int, int>();
	
	private bool m_FullGame = true;
	private int m_FreeLevels = 20;
	/// <summary>
	/// Set by SelectAvatar and LoadGame, and reset to Lion by ResetData.
	/// </summary>
	private CardManager.Avatar m_CurrentAvatar;
	
	// player codes (appstore/ android server messages)
	private List<string> m_PlayerCodes = new List<string>(); 
	
	// these are used only for submitting to server 
	private string m_SessionId;
	/// <summary>
	/// SaveGame never writes these server fields and ResetData never clears them, so they last only
	/// for the running session.
	/// </summary>
	private string m_Hashkey;
	private ulong m_UserId;
	private ulong m_RowVersion;
	private string m_UserName;
	
	// pseudo-static methods
	public static CurrentUserManager Instance { get { return m_Instance; } }
	// public methods
	public int CurrentLevel { get { return m_LastPlayedLevel; } }
	/// <summary>
	/// The setter lets callers change the highest level directly, bypassing the unlock flag that
	/// RegisterHighScore raises.
	/// </summary>
	public int HighestSuccessedLevel { 
		get { return m_HighestSuccessedLevel; } 
		set { m_HighestSuccessedLevel = value; }
	}
	public CardManager.Avatar CurrentAvatar { get { return m_CurrentAvatar; } }
	public int CurrentAvatarIndex { get { return (int)m_CurrentAvatar; } }
	public int FreeLevels { get { return m_FreeLevels; } }
	public bool FullGame { 
		get { return m_FullGame; } 
		set { m_FullGame = value; }
	}
	
	// PlayGames stuff
	public string SessionId { 
		get { return m_SessionId; } 
		set { m_SessionId = value; } 	
	}
	public string Hashkey { 
		get { return m_Hashkey; } 
		set { m_Hashkey = value; } 	
	}
	public ulong UserId { 
		get { return m_UserId; } 
		set { m_UserId = value; } 	
	}
	public ulong RowVersion { 
		get { return m_RowVersion; } 
		set { m_RowVersion = value; } 	
	}
	public string UserName { 
		get { return m_UserName; } 
		set { m_UserName = value; }
	}
	
	
	// Unity Awake function
	void Awake() {
		// A second manager would split progress between two objects, so the newcomer removes
		// itself and the first one stays.
		if (m_Instance != null) {
			Debug.LogError("There is already a CurrentUserManager in the scene.");
			Destroy(this.gameObject);
			return;
		}
		
		m_Instance = this;
	}
	
	// Unity Start function
	void Start () {
		// Start runs after the Awake calls of objects present at scene load, so
		// ProfileManager.Instance is read only after those have run.
		Register();
	}
	
	public void SetLevelToPlay( int i_level){
		// Only indices 0 to 64 are accepted; anything else silently keeps the previous level.
		if (i_level >= 0 && i_level < 65) {
			m_LastPlayedLevel = i_level;
		}
	}	
	
	/// <summary>
	/// Score and stars are maximised separately. For example, a stored 5000 points with 2 stars,
	/// followed by a run of 4000 points with 3 stars, leaves 5000 points and 3 stars. An equal
	/// score changes nothing, because the comparison is strict.
	/// </summary>
	public void RegisterHighScore( int i_Level, int i_HighScore, int i_Stars){

		Debug.Log("[CurrentUserManager] RegisterHighScore(i_Level " + i_Level + ", i_HighScore " + i_HighScore+ ", i_Stars " + i_Stars + ")");
		if (m_HighScore.ContainsKey(i_Level)) {
			Debug.Log("[CurrentUserManager] RegisterHighScore - contains key");
			if ( m_HighScore[i_Level] < i_HighScore) {
				Debug.Log("[CurrentUserManager] RegisterHighScore - setting new highscore");
				m_HighScore[i_Level] = i_HighScore;
			}
		}
		else {
			Debug.Log("[CurrentUserManager] RegisterHighScore - doesnt contain key");
			m_HighScore.Add(i_Level, i_HighScore);	
		}
		
		if (m_HighStars.ContainsKey(i_Level)) {
			if ( m_HighStars[i_Level] < i_Stars) {
				m_HighStars[i_Level] = i_Stars;
			}
		}
		else {
			m_HighStars.Add(i_Level, i_Stars);	
		}

		
		// Progress follows the largest index completed, so replaying an earlier level never lowers
		// it.
		if ( i_Level > m_HighestSuccessedLevel){
			m_HighestSuccessedLevel = i_Level;
			m_UnlockLevelFX = true; 
		}
		// Indices 19, 39 and 59 are the last of the Volcano, City and Doom ranges in
		// GetAreaForLevel, and 64 is the top index SetLevelToPlay accepts. Completing one of them
		// sends its notice on every call, replays included.
		if ( i_Level == 19) {
			Debug.Log("[CurrentUserManager] RegisterHighScore - doesnt contain key");
			QuantityBasedStruct data = new QuantityBasedStruct(
				AchievementConfig.ITEM.FIRST_WORLD,
				1000,
				0);
			AchievementManager.Instance.Notify(
				AchievementConfig.TYPE.QUANTITY_BASED,
				AchievementConfig.GROUP.TEST,
				data);
		}
		else if ( i_Level == 39) {	
			QuantityBasedStruct data = new QuantityBasedStruct(
				AchievementConfig.ITEM.SECOND_WORLD,
				1000,
				0);
			AchievementManager.Instance.Notify(
				AchievementConfig.TYPE.QUANTITY_BASED,
				AchievementConfig.GROUP.TEST,
				data);
		}
		else if ( i_Level == 59) {	
			AchievementManager.UnlockIslandOfDoomAchievement();
		}
		else if ( i_Level == 64) {
			QuantityBasedStruct data = new QuantityBasedStruct(
				AchievementConfig.ITEM.COMPLETE_GAME,
				1000,
				0);
			AchievementManager.Instance.Notify(
				AchievementConfig.TYPE.QUANTITY_BASED,
				AchievementConfig.GROUP.TEST,
				data);
		}
		
		// Runs after both maps are updated, so stars earned in this run are counted.
		CheckNumberOfStars();
		
		Debug.Log("[CurrentUserManager] high score " + i_HighScore);
		// The threshold is tested against this run's score, not the stored best.
		if (i_HighScore >= 100000){
			Debug.Log("[CurrentUserManager] unlocking hacker achievement");
			QuantityBasedStruct data = new QuantityBasedStruct(
				AchievementConfig.ITEM.SCORE,
				10000000,
				0);
			AchievementManager.Instance.Notify(
				AchievementConfig.TYPE.QUANTITY_BASED,
				AchievementConfig.GROUP.TEST,
				data);
		}

		// Leaderboards receive sums of best scores. For example, with best scores of 3000 on level
		// 0, 4000 on level 5 and 2000 on level 25, completing level 5 submits 7000 to Volcano and
		// 9000 to Total. Sums of zero or less are not sent.
		Leaderboards leaderboard = GetAreaForLevel(i_Level);
		int areaScore = GetAggregateScore(leaderboard);
		int totalScore = GetAggregateScore(Leaderboards.Total);

		Debug.Log("Area score: " + areaScore);
		Debug.Log("Total score: " + totalScore);
		
		if (areaScore > 0){
			PlayGameServices.submitScore(GetLeaderboardId(leaderboard), areaScore);
		}
		if (totalScore > 0){
			PlayGameServices.submitScore(GetLeaderboardId(Leaderboards.Total), totalScore);
		}

		// save data 
		ProfileManager.Instance.SavePartialFile(ProfileManager.UserFiles.UserFile, ProfileManager.ManagerId.CurrentUser);
	}
	
	/// <summary>
	/// Sums stars across indices 0 to 65. The thresholds are checked independently, so a total of
	/// 120 sends both the 100 and the 50 notices, and it does so again on every later call.
	/// </summary>
	private void CheckNumberOfStars() {
		int totalStars = 0;
		int size = 66;
		int stars = 0;
		for ( int i = 0; i < size; i++) {
			stars = GetLevelStars(i);
			if (stars != -1){
				totalStars += stars;	
			} 
		}
		Debug.Log("CurrentUserManager CheckNumberOfStars" + totalStars);
		if ( totalStars >= 195) {
			QuantityBasedStruct data = new QuantityBasedStruct(
				AchievementConfig.ITEM.STARS_180,
				1000,
				0);
			AchievementManager.Instance.Notify(
				AchievementConfig.TYPE.QUANTITY_BASED,
				AchievementConfig.GROUP.TEST,
				data);
		}
		if ( totalStars >= 150) {
			AchievementManager.UnlockRockStarAchievement();
		}
		if ( totalStars >= 100) {
			QuantityBasedStruct data = new QuantityBasedStruct(
				AchievementConfig.ITEM.STARS_100,
				1000,
				0);
			AchievementManager.Instance.Notify(
				AchievementConfig.TYPE.QUANTITY_BASED,
				AchievementConfig.GROUP.TEST,
				data);
		}
		if ( totalStars >= 50) {
			QuantityBasedStruct data = new QuantityBasedStruct(
				AchievementConfig.ITEM.STARS_60,
				1000,
				0);
			AchievementManager.Instance.Notify(
				AchievementConfig.TYPE.QUANTITY_BASED,
				AchievementConfig.GROUP.TEST,
				data);
		}

	}
	
	/// <summary>
	/// True when the level has no record or the score is at least the stored best; a tie counts as
	/// a high score.
	/// </summary>
	public bool IsHighscore(int i_Level,int i_HighScore){
		bool returnValue = true; 
		if (m_HighScore.ContainsKey(i_Level) && m_HighScore[i_Level] > i_HighScore){
			returnValue = false;
		}
		return returnValue;
	}
	
	/// <summary>
	/// -1 marks a level with no record, which keeps it distinct from a real score of 0.
	/// </summary>
	public int GetLevelScore(int i_Level){
		int returnValue = -1; 
		if (!m_HighScore.TryGetValue(i_Level, out returnValue))
			returnValue = -1;
		return returnValue;
	}
	
	/// <summary>
	/// Totals the stars for indices 0 to 64; levels without a record contribute 0.
	/// </summary>
	public int GetAllStars(){
		int returnValue = 0; 
		int starsPerLevel = 0;
		int size = 65;
		for (int i  = 0; i < size; i++){
			starsPerLevel = GetLevelStars(i);
			if (starsPerLevel != -1){
				returnValue += starsPerLevel;	
			} 
		}
		return returnValue;
	}
	
	/// <summary>
	/// Returns 0, not -1, for levels without a record.
	/// </summary>
	public int GetLevelStars(int i_Level){
		int returnValue = 0; 
		if (m_HighStars.ContainsKey(i_Level)){
			 m_HighStars.TryGetValue(i_Level, out returnValue);
		}
		return returnValue;
	}
	
	/// <summary>
	/// Each slot is one star earned; 2 stars gives {true, true, false}, and any count above 3 still
	/// gives three trues.
	/// </summary>
	public bool[] GetLevelStarsBool(int i_Level){
		int numberOfStars = GetLevelStars(i_Level);
		return new bool[3]{numberOfStars>0, numberOfStars>1, numberOfStars>2};	
	}
	
	/// <summary>
	/// Whether an avatar is available depends on the highest completed level. On success the choice
	/// is applied to CardManager, stored here, and every profile file is saved.
	/// </summary>
	public bool SelectAvatar(CardManager.Avatar i_Avatar){
		if (CardManager.Instance.IsAvatarAvailable(m_HighestSuccessedLevel,i_Avatar)){
			CardManager.Instance.SelectAvatar(i_Avatar);
			m_CurrentAvatar = i_Avatar;
			ProfileManager.Instance.SaveAllFiles ();
			return true;
		}
		else {
			return false;
		}
	}
	
	
	/// <summary>
	/// Returns 0 for a code already redeemed, 1 when CardManager accepts a new code (which is then
	/// recorded and saved) and -1 when it is rejected. Rejected codes are not stored, so they can
	/// be tried again.
	/// </summary>
	public int UnlockAvatar(string i_Code){
		if (m_PlayerCodes.Contains(i_Code)){
			return 0;
		}
		else {
			if (CardManager.Instance.UnlockCardAvatar(i_Code)) {
				m_PlayerCodes.Add(i_Code);
				ProfileManager.Instance.SavePartialFile(ProfileManager.UserFiles.UserFile, ProfileManager.ManagerId.CurrentUser);
				return 1;
			}
			else {
				return -1;	
			}
		}	
	}
	

	// Register to profile manager
	public void Register() {
		// ProfileManager calls LoadGame, SaveGame and ResetData for the user file under the
		// CurrentUser id.
		ProfileManager.Instance.Register(new RegisteredGameData(ProfileManager.ManagerId.CurrentUser, LoadGame, SaveGame, ResetData),ProfileManager.UserFiles.UserFile);
	}
	
	public void UnRegister() {
		ProfileManager.Instance.Unregister(ProfileManager.ManagerId.CurrentUser,ProfileManager.UserFiles.UserFile);
	}
	
	// Data Manager stuff
	public void ResetData () {
		// Unlike the field's initial -1, the last played level resets to 0; the full-game flag and
		// the server fields are left as they are.
		m_LastPlayedLevel = 0;
		m_HighScore.Clear();
		m_HighStars.Clear();
		m_HighestSuccessedLevel = -1;
		m_PlayerCodes.Clear();
		m_CurrentAvatar = CardManager.Avatar.Lion;
		
	}
	
	/// <summary>
	/// Writes in a fixed order: highest level, scores, stars, codes, full-game flag, then the
	/// avatar as an int. LoadGame reads in exactly this order, so changing one method means
	/// changing the other.
	/// </summary>
	public void SaveGame (BinaryWriter ao_OutputStream) {
		// save top level
		DravatroSerializer<int>.Write(ao_OutputStream, m_HighestSuccessedLevel);
		// save high score
		DravatroSerializer<Dictionary<int,int>,int,int>.Write(ao_OutputStream, m_HighScore);
		// save high stars
		DravatroSerializer<Dictionary<int,int>,int,int>.Write(ao_OutputStream, m_HighStars);
		DravatroSerializer<List<string>,string>.Write(ao_OutputStream, m_PlayerCodes);
		// save if full game bought
		DravatroSerializer<bool>.Write(ao_OutputStream, m_FullGame);	
		DravatroSerializer<int>.Write(ao_OutputStream, (int)m_CurrentAvatar);
	}
	
	public void LoadGame (BinaryReader ao_InputStream) {
		// load top level
		DravatroSerializer<int>.Read(ao_InputStream, ref m_HighestSuccessedLevel);
		// After a load, the level to play starts at the highest completed index, or -1 if none.
		m_LastPlayedLevel = m_HighestSuccessedLevel;
		// load high score
		DravatroSerializer<Dictionary<int,int>,int,int>.Read(ao_InputStream, ref m_HighScore);
		// load high stars
		DravatroSerializer<Dictionary<int,int>,int,int>.Read(ao_InputStream, ref m_HighStars);
		// load profile code
		DravatroSerializer<List<string>, string>.Read(ao_InputStream, ref m_PlayerCodes);
		// Replays every saved code through CardManager so its unlocked avatars match the loaded
		// list.
		foreach (string code in m_PlayerCodes){
			CardManager.Instance.UnlockCardAvatar(code);
		}
		// load full game
		DravatroSerializer<bool>.Read(ao_InputStream, ref m_FullGame);	
		// A stored -1 is treated as no avatar, which keeps the current one; any other value is
		// cast to the enum and selected in CardManager.
		int avatar = -1;
		DravatroSerializer<int>.Read(ao_InputStream, ref avatar);	
		if (avatar != -1) {
			m_CurrentAvatar = (CardManager.Avatar)avatar;	
			CardManager.Instance.SelectAvatar(m_CurrentAvatar);
		}
	}
	
	
	/// <summary>
	/// Indices 0–19 map to Volcano, 20–39 to City, 40–59 to Doom and 60 or more to Final; negative
	/// indices fall into Volcano.
	/// </summary>
	private CurrentUserManager.Leaderboards GetAreaForLevel(int levelIndex)
	{
		if(levelIndex < 20)
			return CurrentUserManager.Leaderboards.Volcano;
		if(levelIndex < 40)
			return CurrentUserManager.Leaderboards.City;
		if(levelIndex < 60)
			return CurrentUserManager.Leaderboards.Doom;
		return CurrentUserManager.Leaderboards.Final;
	}


	/// <summary>
	/// Sums stored best scores over an inclusive index range and skips levels without a record. An
	/// unknown area returns -1, which RegisterHighScore's positive check then ignores.
	/// </summary>
	private int GetAggregateScore(CurrentUserManager.Leaderboards area)
	{
		int lowerLevelBound = 0;
		int upperLevelBound = 0;
		switch(area)
		{
			case CurrentUserManager.Leaderboards.Volcano:
				lowerLevelBound = 0;
				upperLevelBound = 19;
				break;
			case CurrentUserManager.Leaderboards.City:
				lowerLevelBound = 20;
				upperLevelBound = 39;
				break;
			case CurrentUserManager.Leaderboards.Doom:
				lowerLevelBound = 40;
				upperLevelBound = 59;
				break;
			case CurrentUserManager.Leaderboards.Final:
				lowerLevelBound = 60;
				upperLevelBound = 65;
				break;
			case CurrentUserManager.Leaderboards.Total:
				lowerLevelBound = 0;
				upperLevelBound = 65;
				break;
			default:
				Debug.Log("[CurrentUserManager] GetAggregateScore - Unhandled Area: " + area);
				return -1;	
		}

		int aggregateScore = 0;
		for(int i = lowerLevelBound; i <= upperLevelBound; ++i)
			if(m_HighScore.ContainsKey(i))
				aggregateScore += m_HighScore[i];

		Debug.Log("[CurrentUserManager] GetAggregateScore - Area (" + area + ") Score = " + aggregateScore);
		return aggregateScore;
	}


	/// <summary>
	/// Maps an area to its leaderboard id for PlayGameServices.submitScore; an unmatched value
	/// yields an empty string.
	/// </summary>
	private string GetLeaderboardId(CurrentUserManager.Leaderboards leaderboard)
	{
		string leaderboardId = String.Empty;
		switch(leaderboard)
		{
			case CurrentUserManager.Leaderboards.Volcano:
				leaderboardId = "YOUR_LEADERBOARD_ID_VOLCANO";
				break;
			case CurrentUserManager.Leaderboards.City:
				leaderboardId = "YOUR_LEADERBOARD_ID_CITY";
				break;
			case CurrentUserManager.Leaderboards.Doom:
				leaderboardId = "YOUR_LEADERBOARD_ID_DOOM";
				break;
			case CurrentUserManager.Leaderboards.Final:
				leaderboardId = "YOUR_LEADERBOARD_ID_FINAL";
				break;
			case CurrentUserManager.Leaderboards.Total:
				leaderboardId = "YOUR_LEADERBOARD_ID_TOTAL";
				break;
		}
		return leaderboardId;
	}
}
