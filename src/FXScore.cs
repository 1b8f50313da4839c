using UnityEngine;

/// <summary>
/// Pooled FX of a score won: shows the value in the colour of the tiles, then goes back to the pool.
/// </summary>
public class FXScore : AbstractPoolObject
{
	private static readonly Color[] s_TileColors = { new Color(0f, 0.3f, 1f, 1f), new Color(1f, 0f, 0f, 1f),
		new Color(0.2f, 1f, 0f, 1f), new Color(1f, 0.9f, 0f, 1f), new Color(1f, 0f, 0.7f, 1f), Color.white, Color.white };

	public SpriteText m_Text;
	// Time shown before going back to the pool
	public float m_Duration = 1f;

	#region methods
	public virtual void InitFX(int i_Score, TileInfo.TileColor i_Color)
	{
		Show(i_Score.ToString(), i_Color);
	}

	protected void Show(string i_Text, TileInfo.TileColor i_Color)
	{
		m_Text.Text = i_Text;
		m_Text.Color = s_TileColors[(int)i_Color];
		CancelInvoke("BackToPool");
		Invoke("BackToPool", m_Duration);
	}

	private void BackToPool()
	{
		PoolManager.Instance.PoolObject(gameObject);
	}

	public override void OnPool()
	{
		CancelInvoke("BackToPool");
	}

	public override void OnUnpool()
	{
	}
	#endregion
}
