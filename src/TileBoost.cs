/// <summary>
/// Pairs a tile power with an untyped extra value, such as a FireBomb depth or a DeletionChip tile
/// list, to be played later.
/// </summary>
public class TileBoost {
	
	public enum								TilePower {
		None,
		DeletionChip,
		FireBomb,
		StallGem,
		ColorMagnet
	}
	
	public TilePower						m_PowerToPlay;
	public object							m_SupInfo;
	
	public TileBoost(TilePower i_PowerToPlay, object i_SupInfo)
	{
		m_PowerToPlay 	= i_PowerToPlay;
		m_SupInfo 		= i_SupInfo;
	}
	
}
