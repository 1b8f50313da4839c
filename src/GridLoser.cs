/// <summary>
/// On entry, stops the board timer, plays the avatar's losing animation, removes one life and shows
/// the end-game popup with false; coroutines are stopped on destroy.
/// </summary>
public class GridLoser : State
{
	private GameBoardManager m_GameBoard;

	private void Awake()
	{
		this.m_GameBoard = base.GetComponent<GameBoardManager>();
	}

	private void OnDestroy()
	{
		base.StopAllCoroutines();
	}

	public override void Enter()
	{
		base.Enter();
		this.m_GameBoard.StopTimer();
		this.m_GameBoard.m_Avatar.PlayAnimLevelLose();
		LivesManager.Instance.RemoveLive();
		GameBoardManager.Instance.ShowEndGamePopup(false);
	}

	public override void Exit()
	{
		base.Exit();
	}
}
