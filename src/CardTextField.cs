/*
 * Shows the activated card's text in capitals and hides it again once that card's action is over.
 * Start hooks UpdateText to CardManager's OnCardActivated, and OnDestroy unhooks it. Each
 * activation restarts the ShowDescText coroutine, which turns the MeshRenderer on, waits, then
 * turns it off and clears the text.
 */
using UnityEngine;
using System.Collections;
////////////////////////////////////////////////////////////////////////////////
///  Card text
////////////////////////////////////////////////////////////////////////////////
public class CardTextField : MonoBehaviour
{
	public const string m_LocalizedString = "";

	private SpriteText m_Text;
	private MeshRenderer m_MeshRenderer;
	void Awake()
	{
		m_Text = GetComponentInChildren<SpriteText>();
		m_MeshRenderer = GetComponent<MeshRenderer>();
	}

	void OnDestroy()
	{
		if (CardManager.Instance != null)
		{
			CardManager.Instance.OnCardActivated -= UpdateText;
		}
	}

    void Start()
    {
		CardManager.Instance.OnCardActivated += UpdateText;
	}
	
	void UpdateText(string i_Data)
	{
		m_Text.Text = i_Data.ToUpper();
		// StopCoroutine by string only stops coroutines started by string, so both calls use the
		// name; a new card restarts the wait rather than being hidden early by the previous one.
		StopCoroutine("ShowDescText");
		StartCoroutine("ShowDescText");
	}

	private IEnumerator ShowDescText()
	{
		m_MeshRenderer.enabled = true;
		// These four actions show the text for a fixed 1.5 seconds; any other action keeps it up
		// until the board's player action goes back to None.
		if (GameBoardManager.Instance.m_PlayerAction == CardManager.Card.None ||
			GameBoardManager.Instance.m_PlayerAction == CardManager.Card.QuakeStomp ||
			GameBoardManager.Instance.m_PlayerAction == CardManager.Card.Debugg ||
			GameBoardManager.Instance.m_PlayerAction == CardManager.Card.Meditate )
		{
			// included for the pu cards appear and disappear
			yield return new WaitForSeconds(1.5f);
		}
		else
		{
			// Checked every 0.1 seconds.
			while (GameBoardManager.Instance.m_PlayerAction != CardManager.Card.None)
			{
				yield return new WaitForSeconds(0.1f);
			}
		}

		m_MeshRenderer.enabled = false;
		m_Text.Text = string.Empty;
	}
}
