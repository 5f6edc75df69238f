using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each level's ten best entries, best first, kept in PlayerPrefs under keys made from the level's
/// scene name.
/// </summary>
public class LocalHighscore
{
	public const int EntryCount = 10;

	private class Entry
	{
		public string _name;
		public int _score;
	}

	private Dictionary<string, List<Entry>> _tables = new Dictionary<string, List<Entry>>();

	private static string NameKey( string scene, int index )
	{
		return scene + "_highscoreName" + index;
	}

	private static string ScoreKey( string scene, int index )
	{
		return scene + "_highscoreScore" + index;
	}

	public void LoadAllHighscores( List<LevelSettings> levels )
	{
		foreach( LevelSettings level in levels )
		{
			List<Entry> table = new List<Entry>();
			for( int i = 0; i < EntryCount; i++ )
			{
				string name = PlayerPrefs.GetString( NameKey( level._unityscene, i ), string.Empty );
				if( name == string.Empty )
				{
					break;
				}
				Entry entry = new Entry();
				entry._name = name;
				entry._score = PlayerPrefs.GetInt( ScoreKey( level._unityscene, i ), 0 );
				table.Add( entry );
			}
			_tables[level._unityscene] = table;
		}
	}

	/// <summary>
	/// Inserts behind the entries with the same or a higher score; an entry below the tenth place
	/// is dropped.
	/// </summary>
	public void AddEntry( string scene, string name, int score )
	{
		if( !_tables.ContainsKey( scene ) )
		{
			_tables[scene] = new List<Entry>();
		}
		List<Entry> table = _tables[scene];
		int index = table.FindIndex( x => x._score < score );
		if( index < 0 )
		{
			index = table.Count;
		}
		Entry entry = new Entry();
		entry._name = name;
		entry._score = score;
		table.Insert( index, entry );
		if( table.Count > EntryCount )
		{
			table.RemoveAt( EntryCount );
		}
	}

	public void SaveAllHighscore()
	{
		foreach( KeyValuePair<string, List<Entry>> table in _tables )
		{
			for( int i = 0; i < table.Value.Count; i++ )
			{
				PlayerPrefs.SetString( NameKey( table.Key, i ), table.Value[i]._name );
				PlayerPrefs.SetInt( ScoreKey( table.Key, i ), table.Value[i]._score );
			}
		}
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A place with no entry gives "---" and 0.
	/// </summary>
	public void GetEntry( string scene, int index, out string name, out int score )
	{
		name = "---";
		score = 0;
		if( _tables.ContainsKey( scene ) && index < _tables[scene].Count )
		{
			name = _tables[scene][index]._name;
			score = _tables[scene][index]._score;
		}
	}
}
