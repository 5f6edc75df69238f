/// <summary>
/// One level: its type, its scene and the score thresholds a round is rated by, from
/// _scoreUnlock up to _scoreGold.
/// </summary>
public class LevelSettings
{
	public Levels.LevelType	_levelType;
	public string			_unityscene;
	public int				_scoreUnlock;
	public int				_scoreBronze;
	public int				_scoreSilber;
	public int				_scoreGold;

	public LevelSettings( Levels.LevelType levelType, string unityscene, int scoreUnlock, int scoreBronze, int scoreSilber, int scoreGold )
	{
		_levelType = levelType;
		_unityscene = unityscene;
		_scoreUnlock = scoreUnlock;
		_scoreBronze = scoreBronze;
		_scoreSilber = scoreSilber;
		_scoreGold = scoreGold;
	}
}
