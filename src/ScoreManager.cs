/// <summary>
/// Declares ScoreManager, holding only a private reaction-level counter that starts at zero.
/// </summary>
public class ScoreManager {
	private int								m_CurrentReactionLevel = 0;
}
