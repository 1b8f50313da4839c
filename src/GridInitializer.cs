/// <summary>
/// Pools the board's queued prefabs in batches of up to three: Update starts a batch only when no
/// request is pending, and each OnItemPooled callback removes the named item from m_ItemsToPool and
/// lowers the pending count, so the next batch starts at the list's head. Visual setup of the board
/// runs on exit.
/// </summary>
public class GridInitializer : State
{
	private GameBoardManager m_GameBoard;

	private int m_IsWorking;

	private void Awake()
	{
		this.m_GameBoard = base.GetComponent<GameBoardManager>();
	}

	public override void Enter()
	{
		base.Enter();
		this.m_IsWorking = 0;
	}

	public override void Exit()
	{
		base.Exit();
		this.m_GameBoard.VisualInitialization();
	}

	public void Update()
	{
		if (this.m_IsWorking == 0)
		{
			for (int i = 0; i < 3 && i < this.m_GameBoard.m_ItemsToPool.Count; i++)
			{
				PoolInfos poolInfos = this.m_GameBoard.m_ItemsToPool[i];
				PoolManager.Instance.AddPrefabToPool(poolInfos.m_Category, poolInfos.m_Name, new Callback<string>(this.OnItemPooled), poolInfos.m_BaseQty);
				this.m_IsWorking++;
			}
		}
	}

	public void OnItemPooled(string i_ItemID)
	{
		int index = this.m_GameBoard.m_ItemsToPool.FindIndex((PoolInfos p) => p.m_Name == i_ItemID);
		this.m_GameBoard.m_ItemsToPool.RemoveAt(index);
		this.m_IsWorking--;
	}
}
