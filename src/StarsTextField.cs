/*
 * Shows the star count from GameBoardManager's OnStarChanged by switching star sprites and their
 * effect objects, 2.5 seconds after each change.
 */
using UnityEngine;
using System.Collections;
////////////////////////////////////////////////////////////////////////////////
///  Stars field
////////////////////////////////////////////////////////////////////////////////
public class StarsTextField : MonoBehaviour
{
	public const string m_LocalizedStars = "Stars : {0}";
	public PackedSprite[] m_Stars;
	public GameObject[] m_FXs;
	void Awake()
	{

	}

	void OnDestroy()
	{
		if (GameBoardManager.Instance != null)
		{
			GameBoardManager.Instance.OnStarChanged -= UpdateStarText;
		}
	}
	
    void Start()
    {
		GameBoardManager.Instance.OnStarChanged += UpdateStarText;
	}

	void UpdateStarText(int i_Stars)
	{
		// Each change starts its own delayed coroutine and none are stopped. Because the delays
		// are equal, the last change applied is the last one sent.
		StartCoroutine("UpdateStars",i_Stars);
	}

	private IEnumerator UpdateStars(int i_Stars)
	{
		yield return new WaitForSeconds(2.5f);
		// For example, with three stars and i_Stars 2, the first two go to frame 1 with effects on
		// and the third to frame 0. m_FXs must be at least as long as m_Stars.
		for(int i = 0; i < m_Stars.Length; ++i)
		{
			if( i < i_Stars)
			{
				m_Stars[i].PlayAnim(1);
				m_FXs[i].SetActive(true);
			}
			else
			{
				m_Stars[i].PlayAnim(0);
				m_FXs[i].SetActive(false);
			}
		}
	}
}
