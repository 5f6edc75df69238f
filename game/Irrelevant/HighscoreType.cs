namespace Irrelevant
{
	/// <summary>
	/// The highscore lists: local, the online top lists and the online lists around the player.
	/// </summary>
	public enum HighscoreType
	{
		LOCAL,
		TODAY,
		WEEKLY,
		EVER,
		TODAY_MIDDLE,
		WEEKLY_MIDDLE,
		EVER_MIDDLE
	}
}
