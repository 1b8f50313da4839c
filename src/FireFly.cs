using UnityEngine;

/// <summary>
/// Firefly prefab (Gameboard/Firefly): its walking legs and the spark shown when it locks its tile (TileInfo drives them).
/// </summary>
public class FireFly : MonoBehaviour
{
	public GameObject m_FXFirefly_Legs;
	public ParticleSystem m_FXSpark;
}
