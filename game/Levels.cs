/*
 * Keeps the four levels' settings in a dictionary keyed by level type, plus a fixed order array.
 * GetLevel looks one up, and GetLevels builds a new list in that order. GetLevelsInOrder returns a
 * copy of the array, so callers cannot reorder the shared one.
 */
using System.Collections.Generic;

/// <summary>
/// The game's levels, in the order every switch over them uses; the enum values are the level ids
/// the highscore server gets.
/// </summary>
public class Levels
{
	public enum LevelType
	{
		EASTER,
		SUMMER,
		CHRISTMAS,
		JUNGLE
	}

	private static LevelType[] _levelsInOrder = new LevelType[] { LevelType.EASTER, LevelType.SUMMER, LevelType.CHRISTMAS, LevelType.JUNGLE };

	/// <summary>
	/// All four levels use the same thresholds of 400, 800, 1200 and 1600; SUMMER's scene is named
	/// mainScene.
	/// </summary>
	private static Dictionary<LevelType, LevelSettings> _levels = new Dictionary<LevelType, LevelSettings>()
	{
		{ LevelType.EASTER,		new LevelSettings( LevelType.EASTER, "easterScene", 400, 800, 1200, 1600 ) },
		{ LevelType.SUMMER,		new LevelSettings( LevelType.SUMMER, "mainScene", 400, 800, 1200, 1600 ) },
		{ LevelType.CHRISTMAS,	new LevelSettings( LevelType.CHRISTMAS, "christmasScene", 400, 800, 1200, 1600 ) },
		{ LevelType.JUNGLE,		new LevelSettings( LevelType.JUNGLE, "jungleScene", 400, 800, 1200, 1600 ) }
	};

	public static LevelSettings GetLevel( LevelType levelType )
	{
		return _levels[levelType];
	}

	public static List<LevelSettings> GetLevels()
	{
		List<LevelSettings> levels = new List<LevelSettings>();
		foreach( LevelType levelType in _levelsInOrder )
		{
			levels.Add( _levels[levelType] );
		}
		return levels;
	}

	public static LevelType[] GetLevelsInOrder()
	{
		return (LevelType[])_levelsInOrder.Clone();
	}
}
