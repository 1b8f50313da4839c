using System.Collections;
using UnityEngine;

/// <summary>
/// On the gameplay camera: Shake() moves the camera around its place for a moment, then puts it back.
/// </summary>
public class CameraShake : MonoBehaviour
{
	public float m_Duration = 0.4f;
	public float m_Magnitude = 1f;

	private bool m_Shaking;
	private Vector3 m_RestPosition;
	private float m_TimeLeft;

	#region methods
	public void Shake()
	{
		m_TimeLeft = m_Duration;
		if (!m_Shaking)
		{
			m_Shaking = true;
			m_RestPosition = transform.localPosition;
			StartCoroutine(ShakeRoutine());
		}
	}

	private IEnumerator ShakeRoutine()
	{
		while (m_TimeLeft > 0f)
		{
			// Fading offsets (no Random: the board's random sequence stays the same)
			float l_Amount = m_Magnitude * m_TimeLeft / m_Duration;
			transform.localPosition = m_RestPosition + new Vector3(Mathf.Sin(m_TimeLeft * 70f), Mathf.Cos(m_TimeLeft * 55f), 0f) * l_Amount;
			yield return null;
			m_TimeLeft -= Time.deltaTime;
		}
		transform.localPosition = m_RestPosition;
		m_Shaking = false;
	}
	#endregion
}
