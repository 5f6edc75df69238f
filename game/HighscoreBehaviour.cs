/*
 * Shows a per-level highscore screen with either locally saved scores or server lists for today,
 * this week and all time, each in a best and a "middle" variant requested with the player's name
 * and score. Awake resets shared state and loads local scores. Start reads the static request
 * fields set before the scene loads, optionally saves and posts a new score, and starts one
 * GetScores coroutine per level. Each GetScores fills that level's dictionary in _loadedScores and
 * then calls ChangeHighscore, which writes the chosen list into the SpriteText rows. Button
 * handlers change the level, the list or the best/match mode and redraw through ChangeHighscore.
 */
using UnityEngine;
using Irrelevant;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Text;
using System.Linq;

public class HighscoreBehaviour : MonoBehaviour
{
	private string _highscoreURL = "http://highscores.example/scores/displaylevel10.php";
	
	private Highscore _highscore;
	/// <summary>
	/// Direction of the pulsing alpha in Update: true raises _alpha and false lowers it, and the
	/// direction flips at the 0 and 1 limits.
	/// </summary>
	private bool _fadeIn = true;
	
	private LocalHighscore _localHighscore;
	
	/// <summary>
	/// Status text that OnGUI pulses while server lists are not loaded; the coroutines overwrite it
	/// with their progress or error.
	/// </summary>
	private string _msg = "LOADING";
	/// <summary>
	/// Stays false until the first GetScores reply is parsed; ChangeHighscore will not show server
	/// lists before then.
	/// </summary>
	private bool _highscoresLoaded;
	private float _alpha = 0.0f;
	
	/// <summary>
	/// Static request mode: 0 only views, 1 saves locally and posts the score, 2 saves locally and
	/// fetches lists matched to the score; AddScore sets it back to 0 after posting.
	/// </summary>
	public static int _action;
	/// <summary>
	/// Level the added score belongs to; Start opens the screen on it, and match highlighting
	/// applies only while it is shown.
	/// </summary>
	public static Levels.LevelType _levelTypeToAdd;
	
	/// <summary>
	/// _scoreToAdd must parse as an int when _action is 1 or 2, and match highlighting compares
	/// rows to both strings exactly.
	/// </summary>
	public static string _nameToAdd = string.Empty;
	public static string _scoreToAdd = string.Empty;
	public static string _levelNameToAdd = "mainScene";
	
	/// <summary>
	/// Scene loaded on Escape or back; Start switches it to the level select scene whenever _action
	/// is above 0.
	/// </summary>
	public string _levelOnBack = "mainMenuScene";
	
	public static LevelSettings _currentShownLevel;
	
	/// <summary>
	/// The selected list button is drawn black and the others white.
	/// </summary>
	public SpriteText _buttonDaily;
	public SpriteText _buttonWeekly;
	public SpriteText _buttonEver;
	public SpriteText _buttonLocal;
	
	public SpriteText _buttonMathHighscore;
	/// <summary>
	/// Parallel row arrays, all indexed up to _textPlaces.Length, so the other three need at least
	/// as many elements.
	/// </summary>
	public SpriteText[] _textPlaces;
	public SpriteText[] _textNames;
	public SpriteText[] _textScores;
	public SpriteText[] _device;
	public GameObject _buttonBestMatch;
	public GameObject _summerText;
	public GameObject _countryText;
	public GameObject _xmasText;
	public GameObject _jungleText;
	
	//	LOCAL, today, weekly and ever
	private Dictionary<string, Dictionary<HighscoreType, List<HighscoreSetting>>> _loadedScores;
	/// <summary>
	/// Server list currently shown, assigned from _loadedScores by ChangeHighscore.
	/// </summary>
	private List<HighscoreSetting> _entries;
	
	public GUISkin _skin;
	public Texture _highscoreBg;
	/// <summary>
	/// 0 local, 1 all time, 2 weekly, 3 daily.
	/// </summary>
	private int _highscoreSelection;
	
	/// <summary>
	/// True when a score was added in this visit; enables rank rewriting and yellow highlighting of
	/// the added entry.
	/// </summary>
	public bool _matchHighscore;
	
	public GUIStyle _myScoreStyle;
	
	/// <summary>
	/// True shows the *_MIDDLE server lists; Awake leaves it true only when a score is being added.
	/// </summary>
	private bool showMiddle = true;
	
	/// <summary>
	/// Local entries per scene name, copied from LocalHighscore in Start.
	/// </summary>
	private Dictionary<string, List<HighscoreSetting>> _localEntries = new Dictionary<string, List<HighscoreSetting>>();
	
	/// <summary>
	/// Shows exactly one of the four level title objects; any other level type throws
	/// NotImplementedException, which aborts Awake, Start or the level buttons.
	/// </summary>
	private void SetLevelText(Levels.LevelType _levelType)
	{
		switch (_levelType)
		{
			case Levels.LevelType.EASTER:
				_summerText.gameObject.SetActiveRecursively(false);
				_countryText.gameObject.SetActiveRecursively(true);
				_xmasText.gameObject.SetActiveRecursively(false);
				_jungleText.gameObject.SetActiveRecursively(false);
				break;
			
			case Levels.LevelType.SUMMER:
				_summerText.gameObject.SetActiveRecursively(true);
				_countryText.gameObject.SetActiveRecursively(false);
				_xmasText.gameObject.SetActiveRecursively(false);
				_jungleText.gameObject.SetActiveRecursively(false);
				break;
			
			case Levels.LevelType.CHRISTMAS:
				_summerText.gameObject.SetActiveRecursively(false);
				_countryText.gameObject.SetActiveRecursively(false);
				_xmasText.gameObject.SetActiveRecursively(true);
				_jungleText.gameObject.SetActiveRecursively(false);
				break;
			
			case Levels.LevelType.JUNGLE:
				_summerText.gameObject.SetActiveRecursively(false);
				_countryText.gameObject.SetActiveRecursively(false);
				_xmasText.gameObject.SetActiveRecursively(false);
				_jungleText.gameObject.SetActiveRecursively(true);
				break;
			
			default:
				throw new NotImplementedException("Invalid level type for highscore!");
		}
	}
	
	void Awake()
	{
		
		_currentShownLevel = Levels.GetLevels()[0];
		SetLevelText(_currentShownLevel._levelType);
		// Runs before either dictionary is filled; with selection 0 it reads no server list, so
		// every row shows its number and "---".
		ChangeHighscore(0, false);
		
		_matchHighscore = false;
		
		showMiddle = true;
		
		// Restores normal time, because the coroutines wait with WaitForSeconds, which uses scaled
		// time and would never finish at a timeScale of 0.
		Time.timeScale = 1;
		
		// Every scene name gets an empty entry so GetScores and ChangeHighscore can index by scene
		// without a missing key.
		_loadedScores = new Dictionary<string, Dictionary<HighscoreType, List<HighscoreSetting>>>();
		
		foreach (LevelSettings setting in Levels.GetLevels())
		{
			_loadedScores[setting._unityscene] = new Dictionary<HighscoreType, List<HighscoreSetting>>();
		}
		
		foreach (LevelSettings setting in Levels.GetLevels())
		{
			_localEntries[setting._unityscene] = new List<HighscoreSetting>();
		}
		
		//do web stuff
		_highscore = new Highscore();
		_localHighscore = new LocalHighscore();
		
		_localHighscore.LoadAllHighscores(Levels.GetLevels());
		
		_highscoresLoaded = false;
		if (_action == 0)
		{
			_buttonBestMatch.SetActiveRecursively(false);
			showMiddle = false;
		}
	}
	
	void Start()
	{
		//set highscore type
		_currentShownLevel = Levels.GetLevel(_levelTypeToAdd);
		SetLevelText(_currentShownLevel._levelType);
		
		if (_action > 0)
		{
			_levelOnBack = "levelSelectScene";
		}
		
		// The score is saved locally before posting; server lists are fetched only after AddScore
		// finishes, so the new score can appear in them.
		if (_action == 1)
		{
			_levelNameToAdd = _currentShownLevel._unityscene;
			
			_matchHighscore = true;
						
			UnityEngine.Debug.Log("Adding score");
			_msg = "add score";
			
			#region
			// int.Parse throws if _scoreToAdd is not a whole number.
			_localHighscore.AddEntry(_levelNameToAdd, _nameToAdd, int.Parse(_scoreToAdd));
			_localHighscore.SaveAllHighscore();
			#endregion
			
			PlayerPrefs.SetString("LastName", _nameToAdd);
			PlayerPrefs.SetString("LastScore", _scoreToAdd);
			
			// The level type's integer value is sent as the server's level id.
			StartCoroutine(AddScore((int)_levelTypeToAdd,_nameToAdd,  _scoreToAdd));
		}
		else if (_action == 2)
		{
			_matchHighscore = true;
			_levelNameToAdd = _currentShownLevel._unityscene;
			
			_localHighscore.AddEntry(_levelNameToAdd, _nameToAdd, int.Parse(_scoreToAdd));
			_localHighscore.SaveAllHighscore();
			// One request per level; each fills its own dictionary, and they may finish in any
			// order.
			foreach (Levels.LevelType level in Levels.GetLevelsInOrder())
			{
				StartCoroutine(GetScores(_loadedScores[Levels.GetLevel(level)._unityscene], (int)level, _nameToAdd, _scoreToAdd));
			}
		}
		else
		{
			foreach (Levels.LevelType level in Levels.GetLevelsInOrder())
			{
				// Score "0" is sent when nothing was added.
				StartCoroutine(GetScores(_loadedScores[Levels.GetLevel(level)._unityscene], (int)level, _nameToAdd, "0"));
			}
		}
		
		// Rebuilt after the saves above so a just-added entry is included;
		// LocalHighscore.EntryCount rows are copied per level.
		foreach (LevelSettings setting in Levels.GetLevels())
		{
			_localEntries[setting._unityscene] = new List<HighscoreSetting>();
			List<HighscoreSetting> settings = _localEntries[setting._unityscene];
			for (int i = 0; i < LocalHighscore.EntryCount; i++)
			{
				string name;
				int score;
				_localHighscore.GetEntry(setting._unityscene, i, out name, out score);
				HighscoreSetting value = new HighscoreSetting();
				value._name = name;
				value._score = score.ToString();
				settings.Add(value);
			}
		}
		
		EtceteraAndroid.askForReview(2, 0, 2, "Liked the game?", "Do us a favor and rate it now!", false);
	}
	
	void OnTransmitHighscore()
	{
		GUI.Label(new Rect(75, 85, 300, 40), "Transmitting Score...");
	}
	
	/// <summary>
	/// Pulses _alpha between 0 and 1 at two units per second, so each fade in or out takes half a
	/// second.
	/// </summary>
	void Update()
	{
		if (_fadeIn)
		{	
			_alpha += Time.deltaTime * 2;
		}
		else
		{
			_alpha -= Time.deltaTime * 2;
		}
		
		if (_alpha > 1.0f)
		{
			_alpha = 1.0f;
			_fadeIn = false;
		}
		if (_alpha < 0.0f)
		{
			_alpha = 0.0f;
			_fadeIn = true;
		}
		
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel(_levelOnBack);
		}
	}
	
	private void OnGUI()
	{
		
		// Maps a 480x320 design layout to the screen; on 960x640 both factors are 2, so the label
		// at (175, 120) draws at (350, 240).
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 480.0f, Screen.height / 320.0f, 1.0f));
		
		// The local list needs no status text.
		if (_highscoreSelection == 0)
		{ 
		}
		else if (!_highscoresLoaded)
		{
			Color oldColor = GUI.color;
			Color newColor = new Color(1.0f, 1.0f, 1.0f, _alpha);
			GUI.color = newColor;
			
			GUI.Label(new Rect(175, 120, 300, 200), _msg, _skin.label);
			
			GUI.color = oldColor;
		}
		else if (_highscoresLoaded && _loadedScores == null)
		{
			GUI.Label(new Rect(125, 120, 200, 25), "Loading Highscores failed", _skin.label);
		}
		
		
		// _action stays 1 until AddScore clears it after the post completes, so this pulsing label
		// lasts for the upload.
		if (_action == 1)
		{
			Color oldColor = GUI.color;
			Color newColor = new Color(1.0f, 1.0f, 1.0f, _alpha);
			GUI.color = newColor;
			
			GUI.Label(new Rect(205, 140, 300, 200), "Posting", _skin.label);
			GUI.Label(new Rect(215, 160, 300, 200), "Highscore", _skin.label);
			
			GUI.color = oldColor;
			
		}
	}
	
	public void OnToggleBestMatch()
	{
		// The button text names the mode now shown: "Best" for the top lists, "Match" for the
		// *_MIDDLE lists.
		if (showMiddle)
		{
			showMiddle = false;
			_buttonMathHighscore.Text = "Best";
		}
		else
		{
			showMiddle = true;
			_buttonMathHighscore.Text = "Match";
		}
		
		ChangeHighscore(_highscoreSelection, showMiddle);
		
	}
	
	public void OnBackToMenu()
	{
		DoBack();
	}
	
	private void DoBack()
	{
		Application.LoadLevel(_levelOnBack);
	}
	
	public void OnLocal()
	{
		_highscoreSelection = 0;
		ChangeHighscore(_highscoreSelection, showMiddle);
	}
	
	public void OnAllTime()
	{
		_highscoreSelection = 1;
		
		ChangeHighscore(_highscoreSelection, showMiddle);
	}
	
	public void OnWeekly()
	{
		_highscoreSelection = 2;
		
		ChangeHighscore(_highscoreSelection, showMiddle);
	}
	
	public void OnDaily()
	{
		_highscoreSelection = 3;
		
		ChangeHighscore(_highscoreSelection, showMiddle);
	}
	
	public void OnNextLevel()
	{
		// Index of the shown level in the ordered list, and the modulo wraps past the end; with
		// four levels, index 3 goes to 0.
		int currentLevel = Levels.GetLevelsInOrder().ToList().FindIndex(x => x == _currentShownLevel._levelType);
		currentLevel = (currentLevel + 1) % Levels.GetLevels().Count;
		_currentShownLevel = Levels.GetLevel(Levels.GetLevelsInOrder()[currentLevel]);
		
		SetLevelText(_currentShownLevel._levelType);
		ChangeHighscore(_highscoreSelection, showMiddle);
	}
	
	public void OnPrevLevel()
	{
		int currentLevel = Levels.GetLevelsInOrder().ToList().FindIndex(x => x == _currentShownLevel._levelType);
		// Adding Count before subtracting keeps the value non-negative: index 0 with four levels
		// gives (0 + 4 - 1) % 4 = 3. GetLevels().Count is used as the length of
		// GetLevelsInOrder(), so both must have the same size.
		currentLevel = (currentLevel + Levels.GetLevels().Count - 1) % Levels.GetLevels().Count;
		_currentShownLevel = Levels.GetLevel(Levels.GetLevelsInOrder()[currentLevel]);
		
		SetLevelText(_currentShownLevel._levelType);
		ChangeHighscore(_highscoreSelection, showMiddle);
	}
	
	public Rect _topButton = new Rect(210,0, 120,30);
	
	private void DeselectAll()
	{
		_buttonDaily.Color = Color.white;
		_buttonWeekly.Color = Color.white;
		_buttonEver.Color = Color.white;
		_buttonLocal.Color = Color.white;
	}
	
	private void HideAllInternet()
	{
		for (int i = 0; i < _textPlaces.Length; i++)
		{
			_textPlaces[i].Text = string.Empty;
			_textNames[i].Text = string.Empty;
			_textScores[i].Text = string.Empty;
			_device[i].Text = string.Empty;
		}
	}
	
	/// <summary>
	/// Redraws the button colors and every row for _currentShownLevel from the list chosen by
	/// highscoreSelection and showMiddle.
	/// </summary>
	public void ChangeHighscore(int highscoreSelection, bool showMiddle)
	{
		DeselectAll();
		
		// A level whose reply has not arrived still has an empty dictionary. In that case the rows
		// are cleared and the method returns before any button is highlighted or the best/match
		// toggle is updated.
		if (_highscoreSelection > 0)
		{
			if (!_highscoresLoaded || _loadedScores == null || _loadedScores[_currentShownLevel._unityscene].Count == 0)
			{
				HideAllInternet();
				return;
			}
		}
		
		// The two switches differ only in picking the *_MIDDLE lists; for selection 0 _entries
		// keeps its old value, since local rows come from _localEntries.
		if (showMiddle)
		{
			switch(highscoreSelection)
			{
			case 0:
				_buttonLocal.Color = Color.black;
				break;
			case 1:
				_buttonEver.Color = Color.black;
				_entries = _loadedScores[_currentShownLevel._unityscene][HighscoreType.EVER_MIDDLE];
				break;
			case 2:
				_buttonWeekly.Color = Color.black;
				_entries = _loadedScores[_currentShownLevel._unityscene][HighscoreType.WEEKLY_MIDDLE];
				break;
			case 3:
				_buttonDaily.Color = Color.black;
				_entries = _loadedScores[_currentShownLevel._unityscene][HighscoreType.TODAY_MIDDLE];
				break;
			}
		}
		else
		{
			switch(highscoreSelection)
			{
			case 0:
				_buttonLocal.Color = Color.black;
				break;
			case 1:
				_buttonEver.Color = Color.black;
				_entries = _loadedScores[_currentShownLevel._unityscene][HighscoreType.EVER];
				break;
			case 2:
				_buttonWeekly.Color = Color.black;
				_entries = _loadedScores[_currentShownLevel._unityscene][HighscoreType.WEEKLY];
				break;
			case 3:
				_buttonDaily.Color = Color.black;
				_entries = _loadedScores[_currentShownLevel._unityscene][HighscoreType.TODAY];
				break;
			}
		}
		
		// Local rows are numbered by index; slots beyond the stored entries show "---".
		if (highscoreSelection == 0)
		{
			for (int i = 0; i < _textPlaces.Length; i++)
			{
				
				_textPlaces[i].Text = (i+1) + ".";
				bool hasLevel = _localEntries.ContainsKey(_currentShownLevel._unityscene);
				_device[i].Text = string.Empty;
				
				if (hasLevel && i < _localEntries[_currentShownLevel._unityscene].Count)
				{
					_textNames[i].Text = _localEntries[_currentShownLevel._unityscene][i]._name;
					_textScores[i].Text = _localEntries[_currentShownLevel._unityscene][i]._score;
				}
				else
				{
					_textNames[i].Text = "---";
					_textScores[i].Text = "---";
				}
				
			}
			
		}
		else
		{
			for (int i = 0; i < _textPlaces.Length; i++)
			{
				if (i < _entries.Count)
				{
					string matchedText = (i+1).ToString();
					// Colors are reset to white for each filled row so a highlight from another
					// level or list does not linger.
					_textPlaces[i].Color = Color.white;
					_textNames[i].Color = Color.white;
					_textScores[i].Color = Color.white;
					//do match changes
					if (_matchHighscore && showMiddle && _currentShownLevel._levelType == _levelTypeToAdd)
					{
						matchedText = _entries[i]._position;
						if (_entries[i]._name == _nameToAdd && _entries[i]._score == _scoreToAdd)
						{
							_textPlaces[i].Color = Color.yellow;
							_textNames[i].Color = Color.yellow;
							_textScores[i].Color = Color.yellow;
						}
					}
					
					_textPlaces[i].Text = matchedText + ".";
					_textNames[i].Text = _entries[i]._name;
					_textScores[i].Text = _entries[i]._score;
					
					SetDeviceText(_device[i], _entries[i]._device);
				}
				else
				{
					_textPlaces[i].Text = "-";
					_textNames[i].Text = "---";
					_textScores[i].Text = "---";
					_device[i].Text = string.Empty;
				}
			}
		}
		
		// The best/match toggle is offered only on server lists of the level the score was added
		// to.
		if (_highscoreSelection != 0 && _matchHighscore && _currentShownLevel._levelType == _levelTypeToAdd)
		{
			_buttonBestMatch.SetActiveRecursively(true);
		}
		else
		{
			_buttonBestMatch.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Maps the device code sent by AddScore: 0 is android, 1 is ios, and any other value,
	/// including the 999 default, is unknown.
	/// </summary>
	private void SetDeviceText(SpriteText text, int deviceId)
	{
		if (deviceId == 0)
		{
			text.Text = "android";
			return;
		}
		else if (deviceId == 1)
		{
			text.Text = "ios";
			return;
		}
		
		text.Text = "unknown";
	}
	
	/// <summary>
	/// Coroutine started for _action 1. It sends name, score, level id, device type and a hash as
	/// query parameters, polls until the request is done, then clears _action and starts GetScores
	/// for every level with the added name and score.
	/// </summary>
	public IEnumerator AddScore(int levelId, string name, string score)
	{
		UnityEngine.Debug.Log("AddScore");
		_msg = "Adding Scores";
		
		string secretKey = "YOUR_SECRET_KEY";
		string addScoreUrl = "http://highscores.example/scores/addscorelevel2.php?";
		
		int devicetype = 999;
		if (Application.platform == RuntimePlatform.Android)
		{
			devicetype = 0; // Android = 0  IOS = 1
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			devicetype = 1; // Android = 0  IOS = 1
		}
		
		// The hash input is the name, score string and key joined with no separators, turned into
		// lower-case hex.
		string hash = Highscore.CalculateMD5(name + score + secretKey);
		hash = hash.ToLower();
			
		string highscoreUrl = addScoreUrl + "name=" + WWW.EscapeURL(name)+"&score="+score + "&level=" + levelId + "&devicetype=" + devicetype + "&hash="+hash;
		WWW hs_get = new WWW( highscoreUrl );
		
		Debug.Log("Getting WWW");
		// Polls the request and waits 0.2 s of scaled time between checks.
		while (!hs_get.isDone) 
			yield return new WaitForSeconds(0.2f) ;
		
		try
		{
			Debug.Log ("Got scores");
			// A failed post is only logged, and the lists are still fetched.
			if (hs_get.error != null) 
			{
				Debug.LogWarning("Error posting highscore: " + hs_get.error);
			}
			
			Debug.Log ("posted highscore");

			_action = 0;
			foreach (Levels.LevelType curLevel in Levels.GetLevelsInOrder())
			{
				StartCoroutine(GetScores(_loadedScores[Levels.GetLevel(curLevel)._unityscene], (int)curLevel, _nameToAdd, _scoreToAdd));
			}
		
		}
		catch (Exception exc)
		{
        	Debug.Log(exc.Message);
			yield break;
		}
	}
	
	/// <summary>
	/// Fetches one level's lists into scores. This is the dictionary held in _loadedScores for that
	/// scene, so filling it updates what ChangeHighscore reads.
	/// </summary>
	public IEnumerator GetScores(Dictionary<HighscoreType, List<HighscoreSetting>> scores, int levelId, string name, string score) 
	{
		Debug.Log("GetScores");
		_msg = "Getting Scores";
		
		string scoreUrl = _highscoreURL + "?name=" + WWW.EscapeURL(name)+"&score="+score + "&level=" + levelId;
			
		WWW hs_get = new WWW( scoreUrl );

		while (!hs_get.isDone) 
		{
			yield return new WaitForSeconds(0.2f) ;
		}
		Debug.Log("Got scores");
		
		//in case we couldn't retrieve stats from server
		if (hs_get.error != null) 
		{
			_msg = "Error loading scores";
			yield break;
		}
		
		string answer = Encoding.UTF8.GetString(hs_get.bytes);
		
		try
		{
			// All seven lists are recreated before parsing, and LOCAL stays empty. If parsing
			// throws partway, the level keeps the partly filled lists.
			scores[HighscoreType.LOCAL] = new List<HighscoreSetting>();
			scores[HighscoreType.TODAY] = new List<HighscoreSetting>();
			scores[HighscoreType.WEEKLY] = new List<HighscoreSetting>();
			scores[HighscoreType.EVER] = new List<HighscoreSetting>();
			scores[HighscoreType.TODAY_MIDDLE] = new List<HighscoreSetting>();
			scores[HighscoreType.WEEKLY_MIDDLE] = new List<HighscoreSetting>();
			scores[HighscoreType.EVER_MIDDLE] = new List<HighscoreSetting>();

			// Sections are split on "___SETTING___", and the first six are read in the order
			// today, weekly, ever, then the three middle lists. Fewer than six throws, and the
			// catch below handles it.
			string[] categorySplit = answer.Split(new string[] {"___SETTING___"}, StringSplitOptions.RemoveEmptyEntries);
			
			for (int i = 0; i < 6; i++)
			{
				//get score entries
				string category = categorySplit[i];
				string[] lines = category.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				
				for (int j = 0; j < lines.Length; j++)
				{
					// format should be " name         ;score: 99 "
					HighscoreSetting setting = new HighscoreSetting();
					// For example, "Bob;score:120;devicetype:1" gives name "Bob", score "120" and
					// device 1. A line missing either marker throws, and a non-numeric device
					// becomes 999.
					string[] split = lines[j].Split(new string[] {";score:", ";devicetype:"}, StringSplitOptions.None);
					setting._name = split[0];
					setting._score = split[1];
					if (!int.TryParse(split[2], out setting._device))
					{
						setting._device = 999;
					}
					
					if (i == 0)
						scores[HighscoreType.TODAY].Add(setting);
					else if (i == 1)
						scores[HighscoreType.WEEKLY].Add(setting);
					else if (i == 2)
						scores[HighscoreType.EVER].Add(setting);
					else if (i == 3)
						scores[HighscoreType.TODAY_MIDDLE].Add(setting);
					else if (i == 4)
						scores[HighscoreType.WEEKLY_MIDDLE].Add(setting);
					else if (i == 5)
						scores[HighscoreType.EVER_MIDDLE].Add(setting);
				}
			}
			
			
			// The last three lines of the whole reply are taken as the added score's today, week
			// and ever ranks, and SetHighscoreMatch parses each as an int.
			if (_matchHighscore)
			{
				UnityEngine.Debug.LogWarning("MatchHighscore: " + answer);
				string[] lineSplit = answer.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
				string todayMatch = lineSplit[lineSplit.Length-3];
				string weekMatch = lineSplit[lineSplit.Length-2];
				string everMatch = lineSplit[lineSplit.Length-1];
				
				SetHighscoreMatch(todayMatch, scores[HighscoreType.TODAY_MIDDLE]);
				SetHighscoreMatch(weekMatch, scores[HighscoreType.WEEKLY_MIDDLE]);
				SetHighscoreMatch(everMatch, scores[HighscoreType.EVER_MIDDLE]);
			}
			
			//Loaded
			_highscoresLoaded = true;
			ChangeHighscore(_highscoreSelection, showMiddle);
		}
		catch(Exception exc)
		{
			// Parse errors are appended to _msg, which OnGUI shows only while nothing has loaded.
			_msg += exc.Message + ": " + exc.Source + "\n " + exc.StackTrace;
			yield break;
		}
	}
	
	/// <summary>
	/// Renumbers a middle list from the server rank of the added score. pos is the index where the
	/// added name and score appear, or 5 if they are absent, and each row gets i + rank - pos. For
	/// example, rank 42 found at index 3 gives rows 0 to 4 the positions 39 to 43. int.Parse throws
	/// on a non-numeric rank.
	/// </summary>
	private void SetHighscoreMatch(string match, List<HighscoreSetting> settings)
	{
		int pos = 5;
		for (int i = 0; i < settings.Count; ++i)
		{
			if (settings[i]._name == _nameToAdd && settings[i]._score == _scoreToAdd )
			{
				pos = i;
				break;
			}
		}
		
		for (int i = 0; i < settings.Count; ++i)
		{
			settings[i]._position = (i + int.Parse(match) - pos).ToString();
		}
	}
}
