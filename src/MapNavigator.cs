/*
 * Declares the map navigation methods that MapManager calls; every body is empty, so each call has
 * no effect.
 */
using UnityEngine;

public class MapNavigator : MonoBehaviourDravatro 
{
	public void SetWorldMap(Transform i_World, Camera i_Camera)
	{
	}

	public void FocusOnPlayer()
	{
	}

	public void FocusOnLevel(int i_Level)
	{
	}

	public void FreeMove(Vector3 i_Delta)
	{
	}

	public void UpdatePlayerProgression()
	{
	}
}
