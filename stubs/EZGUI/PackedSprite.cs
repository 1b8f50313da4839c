// Stand-in for EZGUI's PackedSprite (UI library): a sprite with named animations; it keeps the animation played.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	public float width = 1f;
	public float height = 1f;
	// Names of the sprite's animations, by index (EZGUI's animations list).
	public string[] animations = new string[0];

	// Stand-in only: what the sprite shows, for the host's text rendering.
	public string CurrentAnimName { get; private set; }
	public bool IsAnimating { get; private set; }

	public void PlayAnim(string i_Name)
	{
		CurrentAnimName = i_Name;
		IsAnimating = true;
	}

	public void PlayAnim(int i_Index)
	{
		CurrentAnimName = i_Index >= 0 && i_Index < animations.Length ? animations[i_Index] : i_Index.ToString();
		IsAnimating = true;
	}

	public void StopAnim()
	{
		IsAnimating = false;
	}
}
