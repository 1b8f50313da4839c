using UnityEngine;

/// <summary>
/// Pooled FX of a destroyed tile: shows the current combo in the tile's colour, then goes back to the pool.
/// </summary>
public class FXMatch : FXScore
{
	#region methods
	public override void InitFX(int i_Combo, TileInfo.TileColor i_Color)
	{
		Show("x" + i_Combo, i_Color);
	}
	#endregion
}
