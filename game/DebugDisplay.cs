using System.Collections.Generic;
using UnityEngine;

public class DebugDisplay : MonoBehaviour{

	/// <summary>
	/// Runs whenever Unity creates the component, before Awake, so Instance() can return this
	/// object early; every type starts enabled and with breaking off.
	/// </summary>
	public DebugDisplay(){

		_instance = this;

		for( int i = 0; i < 4; i++ ){
			_breakOnTyp[i] = false;
			_enableType[i] = true;
		}
		
	}

	/****** singleton ******/
	public static DebugDisplay Instance(){
		// Null when no DebugDisplay has been created or after the application quit; the log line
		// is written and callers still get null.
		if( _instance == null ){
			Debug.Log("Could not locate a DebugDisplay object");
		}
		return _instance;
	}
	private static DebugDisplay _instance;

	void Awake(){
		_instance = this;
	}

	void OnApplicationQuit() {
		// Clears the static so later calls during shutdown see null instead of a destroyed
		// component.
		_instance = null;
	}

	public void Log(string msg)
	{
		Log(string.Empty, msg);
	}

	public void Log(string subtype, string msg)
	{
		Log(subtype, msg, DebugType.LOG);
	}
	
	public void LogWarning(string msg)
	{
		Log(string.Empty, msg, DebugType.WARNING);
	}
	
	public void LogWarning(string subtype, string msg)
	{
		Log(subtype, msg, DebugType.WARNING);
	}

	public void LogError(string msg)
	{
		Log(string.Empty, msg, DebugType.ERROR);
	}

	public void LogError(string subtype, string msg)
	{
		Log(subtype, msg, DebugType.ERROR);
	}

	public void LogFatalError(string msg)
	{
		Log(string.Empty, msg, DebugType.FATAL_ERROR);
	}

	public void LogFatalError(string subtype, string msg)
	{
		Log(subtype, msg, DebugType.FATAL_ERROR);
	}

	public void Assert(bool condition)
	{
		// In non-debug builds a false condition never pauses the editor.
		if(! UnityEngine.Debug.isDebugBuild)
		{
			return;
		}
		if(!condition)
		{
			Debug.Break();
		}
	}

	public bool _useOnScreen;

	public void Log(string subType, string msg, DebugType type)
	{
		
		bool toBeDisplayed = true;
		//if(subtype is not marked
		//   or is marked as true) then it shall print the msg. 
		//Otherwise it is marked as false and it won't print this subtype
		{
			// A subtype with no entry is printed; only an entry set to false hides it.
			if(_enableSubType.ContainsKey(subType))
			{
				toBeDisplayed = _enableSubType[subType];
			}
		}
		if(! toBeDisplayed)
		{
			return;
		}
		
		switch(type)
		{
		case DebugType.LOG:
			Debug.Log(msg);
			break;
		case DebugType.WARNING:
			Debug.LogWarning(msg);
			break;
		case DebugType.FATAL_ERROR:
			Debug.LogError(msg);
			break;
		// ERROR lands here and goes to the error log, as FATAL_ERROR does.
		default:
			Debug.LogError(msg);
			break;
		}
	} /// End of Log()



	/// <summary> Per-type flags, indexed by
	/// LOG, WARNING, ERROR, FATAL_ERROR
	/// </summary>
	public bool[] _breakOnTyp = new bool[4];
	public bool[] _enableType = new bool[4];


	/// <summary> Subtypes that are marked as "false" here are not printed
	/// in the debugging console; all other subtypes are.
	/// </summary>
	private Dictionary<string, bool> _enableSubType = new Dictionary<string, bool>();
	
	/// Message on Screen
	#region //(Use it if you like) Display Messages that will render at the top-left of the screen

	private string[] _onScreenMsg = new string[30];
	private int _currentOnScreenMsg;

	public void OnScreenMsg(string msg)
	{
		if(! _useOnScreen)
		{
			return;
		}
		// Messages past the thirtieth in one frame are dropped.
		if(_currentOnScreenMsg < 30){
			/// adding this message to the onscreen msg list
			_onScreenMsg[_currentOnScreenMsg] = msg;
			/// Increment the counter
			++ _currentOnScreenMsg;
		}
	}

	private string[] _onScreenMsgToRender = new string[30];
	private int _currentOnScreenMsgToRender;
	public float _leftTopPosX = 10.0f;
	public float _leftTopPosY = 10.0f;
	public float _lineHeight = 20.0f;

	private void OnGUI(){
		//render the message at the top-left of the screen

		if(! _useOnScreen)
		{
			return;
		}
		for(int i = 0; i < _currentOnScreenMsgToRender; i++)
		{
			//render the lable
			GUI.Label(new Rect(_leftTopPosX, _leftTopPosY+i*_lineHeight, 300.0f, _lineHeight), _onScreenMsgToRender[i]);
		}
	}

	/// <summary>
	/// Runs after every Update, so messages queued this frame are copied into the render list and
	/// the queue restarts at zero.
	/// </summary>
	private void LateUpdate(){
		if(! _useOnScreen)
		{
			return;
		}
		//copy data
		for(int i = 0; i < _currentOnScreenMsg; i++){
			_onScreenMsgToRender[i] = _onScreenMsg[i];
		}
		_currentOnScreenMsgToRender = _currentOnScreenMsg;

		//Reset: clear the _currentOnScreenMsg
		//- Clear the display
		_currentOnScreenMsg = 0;
	}

	private void Update(){
		// Clears the render count each frame before new messages arrive, so OnGUI shows only what
		// LateUpdate copied after this point.
		_currentOnScreenMsgToRender = 0;
	}
	#endregion
	

}
