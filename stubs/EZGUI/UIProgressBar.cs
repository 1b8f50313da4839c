// Stand-in for EZGUI's UIProgressBar (UI library): a bar that keeps its fill value (0..1) and tint.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public Color color = Color.white;
	[SerializeField]
	private float m_Value;

	public float Value
	{
		get { return m_Value; }
		set { m_Value = Mathf.Clamp01(value); }
	}

	public void SetColor(Color i_Color)
	{
		color = i_Color;
	}
}
