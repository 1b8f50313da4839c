using UnityEngine;

/// <summary>
/// This scripts works most likely with the stylesheet
/// It sets the size of the gameobject to the size of the tile.
/// It is used for scaling sprites in the puzzle game.
/// </summary>
public class Resizer : MonoBehaviour {
	
	// A stylesheet is needed to set the size
	public StyleSheet	m_StyleSheet;
	
	// The collider whose size is set
	public BoxCollider	m_Collider;
	
	// A packedSprite is needed to calculate the collider
	public PackedSprite	m_PackedSprite;

	/// <summary>
	/// Tile-size multiplier; 1.0 means exactly one tile width.
	/// </summary>
	public float		m_Percent = 1.0f;

	void Awake() {
		
	}
	
	// Use this for initialization
	void Start () {
		// Only works if stylesheet is set
		if (m_StyleSheet != null) {
			// We want to have a static size and a variable ratio 
			m_StyleSheet.KeepRatioY = false;
			// Width is fixed from the tile size and height follows the sprite's ratio.
			m_StyleSheet.KeepRatioX = true;
			
			// Set size
			m_StyleSheet.Width = GameBoardManager.Instance.m_TileSize * m_Percent;

			// update stylesheet
			m_StyleSheet.ResetStyleSheet(false);
			
			// Set collider
			
			if(m_Collider)
			{
			
				// The collider is made square from the sprite width, so m_PackedSprite must be set
				// whenever m_Collider is.
				float size = m_PackedSprite.width;
				
				Vector3 colliderSize = m_Collider.size;
				colliderSize.x = size;
				colliderSize.y = size;
				m_Collider.size = colliderSize;
			}
		}
	}
}
