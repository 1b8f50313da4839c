/*
 * Spawns visual effects for matches, destroyed tiles, powers and cards by asking PoolManager for
 * an object of a named type at a given position with no rotation. The public string fields hold
 * those type names, set in the inspector. Many methods append a colour suffix, taken from the tile
 * colour via TileInfoExtention or from the avatar via CardManager, so each colour has its own
 * pooled effect. Most methods spawn nothing when their name field or suffix is empty, so clearing
 * a field turns that effect off. Methods that return the spawned object let callers manage it, and
 * the score and match effects are set up here with the number and colour to show. Callers reach
 * this component through Instance, which Awake sets.
 */
using UnityEngine;

public class FXManager : MonoBehaviour 
{
	private static FXManager m_Instance;

	public string m_FXFolder = string.Empty;
	/// <summary>
	/// Base names of pooled score effects. A colour suffix is appended before the lookup.
	/// </summary>
	public string m_FXMatchCompletedScore = string.Empty;
	public string m_FXTileDestroyedScore = string.Empty;
	
	public string m_FXCombo = string.Empty;
	public string m_FXTileDestroyed = string.Empty;
	public string m_FXStarFound = string.Empty;
	public string m_FXHackTileCleared = string.Empty;

	public string m_FXAvailableAbilities = string.Empty;
	public string m_FXDeletionTile = string.Empty;
	public string m_FXHackBreak = string.Empty;
	public string m_FXStallGem = string.Empty;

	public string m_FXFireFlyEvolve = string.Empty;

	public string m_FXBomb = string.Empty;
	public string m_FXMagnet = string.Empty;
	public string m_FXDeletionChip = string.Empty;
	public string m_FXBombTile = string.Empty;

	/// <summary>
	/// Combined with the avatar's colour suffix rather than a tile colour.
	/// </summary>
	public string m_FXActivatePower = string.Empty;
	public string m_FXFireflyAppear = string.Empty;
	public string m_FXSenseiPunch = string.Empty;

	public static FXManager Instance
	{
		get{return m_Instance;}
	}

	#region init
	void Awake()
	{
		m_Instance = this;
	}

	// Use this for initialization
	void Start () 
	{
	
	}
	#endregion init

	#region methods

	/// <summary>
	/// Has no empty-name guard and plays the spawned object's legacy Animation component directly,
	/// so the pooled type must carry one.
	/// </summary>
	public void ShowSenseiPunch(Vector3 i_MatchPosition)
	{
		GameObject l_FX = PoolManager.Instance.GetObjectForType(m_FXSenseiPunch, i_MatchPosition, Quaternion.identity,false);
		l_FX.animation.Play();
	}

	/// <summary>
	/// The pool name is the base name followed by CardManager's avatar colour suffix, so each
	/// avatar colour needs its own pooled effect.
	/// </summary>
	public void ShowActivatePower(Vector3 i_MatchPosition)
	{
		string l_Extention = CardManager.Instance.GetAvatarColorExtention();
		PoolManager.Instance.GetObjectForType(m_FXActivatePower + l_Extention, i_MatchPosition, Quaternion.identity,false);
	}

	public void ShowBombTile(Vector3 i_MatchPosition)
	{
		PoolManager.Instance.GetObjectForType(m_FXBombTile, i_MatchPosition, Quaternion.identity,false);
	}

	/// <summary>
	/// Returns the spawned object, one variant per tile colour, so the caller can control its
	/// lifetime.
	/// </summary>
	public GameObject ShowStallGem(Vector3 i_MatchPosition, TileInfo.TileColor i_TileColor)
	{
		string l_Extention = TileInfoExtention.GetExtention(i_TileColor);
		return PoolManager.Instance.GetObjectForType(m_FXStallGem + l_Extention, i_MatchPosition, Quaternion.identity,false);
	}

	public GameObject ShowMagnet(Vector3 i_MatchPosition)
	{
		return PoolManager.Instance.GetObjectForType(m_FXMagnet, i_MatchPosition, Quaternion.identity,false);
	}

	public GameObject ShowFireflyAppear(Vector3 i_Position)
	{
		return PoolManager.Instance.GetObjectForType(m_FXFireflyAppear, i_Position, Quaternion.identity,false);
	}

	public GameObject ShowBomb(Vector3 i_MatchPosition)
	{
		return PoolManager.Instance.GetObjectForType(m_FXBomb, i_MatchPosition,Quaternion.identity,false);
	}

	public GameObject ShowDeletion(Vector3 i_MatchPosition)
	{
		return PoolManager.Instance.GetObjectForType(m_FXDeletionChip, i_MatchPosition, Quaternion.identity,false);
	}

	/// <summary>
	/// Looks up the base name plus the colour suffix and passes the already multiplied score to its
	/// FXScore component. A colour whose suffix is empty shows no score.
	/// </summary>
	public void ShowMatchCompletedScore(Vector3 i_MatchPosition, TileInfo.TileColor i_TileColor, int i_ScoreToShow)
	{
		if(m_FXMatchCompletedScore != string.Empty)
		{
			

			string l_Extention = TileInfoExtention.GetExtention(i_TileColor);

			if(l_Extention != string.Empty)
			{
				GameObject l_FX = PoolManager.Instance.GetObjectForType(m_FXMatchCompletedScore +l_Extention,i_MatchPosition,Quaternion.identity,false);

				FXScore l_FXScore = l_FX.GetComponent<FXScore>();

				l_FXScore.InitFX(i_ScoreToShow,i_TileColor);
			}
		}
	}

	/// <summary>
	/// Same lookup and setup as ShowMatchCompletedScore, using the destroyed-tile score effect
	/// instead.
	/// </summary>
	public void TileDestroyedCompletedScore(Vector3 i_MatchPosition, TileInfo.TileColor i_TileColor, int i_ScoreToShow)
	{
		if(m_FXTileDestroyedScore != string.Empty)
		{
			
			
			string l_Extention = TileInfoExtention.GetExtention(i_TileColor);
			
			if(l_Extention != string.Empty)
			{
				GameObject l_FX = PoolManager.Instance.GetObjectForType(m_FXTileDestroyedScore +l_Extention,i_MatchPosition,Quaternion.identity,false);
				
				FXScore l_FXScore = l_FX.GetComponent<FXScore>();
				
				l_FXScore.InitFX(i_ScoreToShow,i_TileColor);
			}
		}
	}

	/// <summary>
	/// Spawns nothing when no name is configured.
	/// </summary>
	public void ShowDeletionTile(Vector3 i_MatchPosition)
	{
		if(m_FXDeletionTile != string.Empty)
		{
			PoolManager.Instance.GetObjectForType(m_FXDeletionTile,i_MatchPosition,Quaternion.identity,false);
		}
	}
	
	public void ShowBlockBreak(Vector3 i_MatchPosition)
	{
		if(m_FXHackBreak != string.Empty)
		{
			PoolManager.Instance.GetObjectForType(m_FXHackBreak,i_MatchPosition,Quaternion.identity,false);
		}
	}

	/// <summary>
	/// The FXMatch component receives ComboManager's current combo, so the effect reflects the
	/// chain length at the moment the tile is destroyed.
	/// </summary>
	public void ShowTileDestroyed(Vector3 i_MatchPosition, TileInfo.TileColor i_TileColor)
	{
		if(m_FXTileDestroyed != string.Empty)
		{
			string l_Extention = TileInfoExtention.GetExtention(i_TileColor);
			
			if(l_Extention != string.Empty)
			{
				GameObject l_FX = PoolManager.Instance.GetObjectForType(m_FXTileDestroyed +l_Extention,i_MatchPosition,Quaternion.identity,false);

				FXMatch l_FXMatch = l_FX.GetComponent<FXMatch>();
				l_FXMatch.InitFX(ComboManager.Instance.m_CurrentCombo,i_TileColor);
			}
		}
	}

	public void ShowStarFound(Vector3 i_MatchPosition)
	{
		if(m_FXStarFound != string.Empty)
		{
			PoolManager.Instance.GetObjectForType(m_FXStarFound,i_MatchPosition,Quaternion.identity,false);
		}
	}

	public void ShowHackCleared(Vector3 i_MatchPosition)
	{
		if(m_FXHackTileCleared != string.Empty)
		{
		}
	}

	/// <summary>
	/// Chooses the evolve effect by tile colour. An empty name or suffix shows nothing.
	/// </summary>
	public void ShowFireflyEvolved(Vector3 i_MatchPosition, TileInfo.TileColor i_TileColor)
	{
		if(m_FXFireFlyEvolve != string.Empty)
		{
			string l_Extention = TileInfoExtention.GetExtention(i_TileColor);
			
			if(l_Extention != string.Empty)
			{
				PoolManager.Instance.GetObjectForType(m_FXFireFlyEvolve +l_Extention,i_MatchPosition,Quaternion.identity,false);
			}
		}
	}

	#endregion methods
}
