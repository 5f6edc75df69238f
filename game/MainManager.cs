/*
 * Runs one timed shooting round. A coroutine counts in and enables the gun. Update then ticks the
 * timer, plays warning claps and swaps the music, and turns touch or mouse input into horizontal
 * camera drags or taps that go to the gun. Targets call the shot handlers, which spawn particles
 * and play a random hit sound; some of them also count down _eggsLeft, and reaching zero runs a
 * coroutine that reveals the boss object. LaunchPoints adds to the score. When time runs out,
 * OnEndGame rates the score against the level's thresholds, shows the finish menu and prepares a
 * social post, and the retry, continue and publish handlers store the name and pass the result on
 * through static fields before loading another scene.
 */
using System;
using UnityEngine;

/// <summary>
/// Every inspector reference below is used without null checks, so each must be assigned in the
/// scene for its code path to run.
/// </summary>
public class MainManager : MonoBehaviour
{

	private enum State
	{
		PRE,
		GAME,
		HIGHSCORE,
		WAIT_POST
	}


	/// <summary>
	/// When true, StartGame skips the whole spoken countdown and the level music fade-in, and
	/// enables the gun on its first step.
	/// </summary>
	public	bool			noIntro = true;

	/// <summary>
	/// Per-frame state of one pointer: DOWN on the frame it begins, PRESSED while it is held or
	/// moving, UP on the frame it ends or is cancelled, and NONE otherwise.
	/// </summary>
	private enum ButtonState
	{
		NONE,
		DOWN,
		PRESSED,
		UP
	}

	/// <summary>
	/// World units of camera x per normalized drag pixel. With 0.01, a drag of 200 normalized
	/// pixels moves the camera 2 units, opposite to the finger.
	/// </summary>
	public float 			_dragFactor = 0.01f;
	
	/// <summary>
	/// Remaining round time in seconds. Update lowers it only while _startingDone is true.
	/// OnEndGame sets it to -1, and from then on a negative value marks a finished round.
	/// </summary>
	public float			_time = 45.0f;
	public Levels.LevelType	_levelType = Levels.LevelType.SUMMER;
	
	
	/// <summary>
	/// Horizontal bounds that the drag scroll clamps the main camera's x to.
	/// </summary>
	public float			_cameraMinX = -123.0f;
	public float			_cameraMaxX = 103.0f;
	private float			_cameraMinY = 1.5f;
	private float			_cameraMaxY = 30.0f;

	public float			_sideAppearMinTime = 5.0f;
	public float			_sideAppearMaxTime = 20.0f;

	public float			_jungleAppearMinTime = 5.0f;
	public float			_jungleAppearMaxTime = 15.0f;

	private	bool			_cursorpressed = false;
	/// <summary>
	/// Set once a drag passes the 20-pixel threshold. While it is set, releasing the pointer does
	/// not count as a tap.
	/// </summary>
	private bool			_startedScrolling = false;
	/// <summary>
	/// Pointer position that the drag distance is measured from. It is set on each DOWN and set
	/// again when scrolling begins.
	/// </summary>
	private Vector2			_startCursorDown = Vector2.zero;
	/// <summary>
	/// Main camera position at pointer down. The dragged x is computed from this start position
	/// plus the total drag, not from the previous frame.
	/// </summary>
	private Vector3			_camStartPosition = Vector3.zero;
	
	public  GameObject		_getReadyText;
	
	public Gun	 			_gun;
	
	public AudioClip		_soundGetReadyCountdown3;
	public AudioClip		_soundGetReadyCountdown2;
	public AudioClip		_soundGetReadyCountdown1;
	public AudioClip		_soundGetReadyCountdownGo;
	public AudioClip		_soundNearEnd;
	public AudioClip		_soundEnd;

	
	public AudioClip 		_easterUnlocked;

	public AudioClip[]		_soundHitTin;
	public AudioClip[]		_soundHitGeneric;
	public AudioClip[]		_soundHitFlower;
	public AudioClip[]		_soundHitEgg;
	public AudioClip[]		_soundHitChicken;
	public AudioClip[]		_soundHitBalloon;
	public AudioClip[]		_soundHItApple;
	public AudioClip		_soundHitBees;
	
	public AudioControllerClass _levelMusic;
	public AudioControllerClass _levelFinalMusic;
	
	
	/// <summary>
	/// Targets left before the boss unlocks. Handlers start EnableBossChicken only on the exact
	/// step to zero, so later hits take the count negative without starting it again.
	/// </summary>
	public int				_eggsLeft = 20;
	
	private State			_state = State.PRE;
	private bool			_paused = false;
	public  GameObject		_pauseMenu;
	public  GameObject		_pauseMenuCenter;
	public  GameObject		_finishMenu;
	
	public SpriteText 		_finishName;
	public SpriteText 		_finishPoints;

	public  GameObject		_bossChicken;
	
	/// <summary>
	/// Gates the timer and all tap and swipe input. It is true only between the end of the
	/// countdown and the end of the round. Because it is static it keeps its value across scene
	/// loads.
	/// </summary>
	public static bool 		_startingDone = false;
	
	private int				_points = 0;
	
	public GameObject		_positivePointsObject;
	public GameObject		_negativePointsObject;
	
	/// <summary>
	/// Indexed by touch fingerId. Slot 0 is shared by the first finger and the mouse, and only slot
	/// 0 drives scrolling.
	/// </summary>
	private ButtonState[]	_touches = new ButtonState[10];
	private Vector2[]		_touchesPos = new Vector2[10];
	
	public ParticleEmitter[] 	_emitter;
	
	public SpriteText _timerText;
	public SpriteText _pointsText;
	public SpriteText _gameOverText;
	public PackedSprite _gameOverBadge;
	public UITextField _nameField;

	public Camera	_guiCamera;
	
	public ParticleSystem _balloonRedDeadParticles;
	public ParticleSystem _balloonGreenDeadParticles;
	public ParticleSystem _balloonBlueDeadParticles;
	public ParticleSystem _eggDeadParticles;
	public ParticleSystem _canDeadParticles;
	public ParticleSystem _birdDeadParticles;
	public ParticleSystem _flowerDeadParticles;
	public ParticleSystem _appleDeadParticles;
	public ParticleSystem _bossDeadParticles;
	
	public ParticleSystem _piratesBarrelParticles;
	public ParticleSystem _piratesGoldParticles;
	public ParticleSystem _piratesCoconutParticles;
	
	public ParticleSystem _winterWeihnachtskugelParticles;
	public ParticleSystem _winterPackerlParticles;

	public FacebookBehaviour _facebookBehaviour;
	
	/// <summary>
	/// Set while the Easter boss is shown, so drags cannot move the camera. OnBossChickenWeg clears
	/// it.
	/// </summary>
	private bool _cameraLocked = false;

	public Texture		_crossTexture;

	/// <summary>
	/// Static, so it keeps its value across scene loads. It is set when any round ends.
	/// </summary>
	public static bool _playedAGame = false;
	/// <summary>
	/// GUI camera position saved on pause, so that either pause button can move the camera back.
	/// </summary>
	private Vector3 _guiCamPrePausePosition;


	public void Awake()
	{
		// A static value left over from a previous round would let Update tick the timer during
		// the intro, so it is cleared before the first frame.
		_startingDone = false;

		_finishMenu.SetActiveRecursively(false);
		_pauseMenu.SetActiveRecursively(false);


		// OnPublish becomes the success callback of the post prepared in OnEndGame.
		_facebookBehaviour.SetActionOnSuccess(OnPublish);
		_facebookBehaviour.SetDoOnFail(OnFail);
	}

	public void Start()
	{
		_gameOverBadge.gameObject.active = false;
		
	 	_pointsText.Text = _points.ToString();
	 	_timerText.Text = _time.ToString("0.00");
	 	// Started by its name string, so renaming the coroutine would break this call without a
	 	// compile error.
	 	StartCoroutine("StartGame");
	}
	
	public void OnEnable()
	{
	}
	
	public void OnDisable()
	{
	}
	
	private void OnHighscoreCancelled()
	{
		Application.LoadLevel("mainMenuScene");
	}
	
	/// <summary>
	/// Stores the entered name in PlayerPrefs under the key that OnEndGame reads, so the finish
	/// menu fills it in next round.
	/// </summary>
	private void OnHighscorePrompt( string text )
	{
		_nameField.Text = text;
		PlayerPrefs.SetString("PlayerName", text);//save it for now
	}
		
	
	/// <summary>
	/// With the intro on, 3, 2 and 1 each play a sound, show for 0.5 s and hide for 0.5 s, then "Go
	/// !" shows for 0.5 s while the music fades in. That is eight 0.5 s waits, 4 s in total. The
	/// waits use scaled time, so a pause stretches them.
	/// </summary>
	public System.Collections.IEnumerator StartGame()
	{
		_getReadyText.SetActiveRecursively(false);

		if(!noIntro)
		{
			yield return new WaitForSeconds(0.5f);
			AudioSource.PlayClipAtPoint( _soundGetReadyCountdown3, Vector3.zero, VolumeControllerBehaviour._soundVolume );
			_getReadyText.GetComponent<SpriteText>().Text = "Get Ready!\n3";
			_getReadyText.SetActiveRecursively(true);
			yield return new WaitForSeconds(0.5f);
			_getReadyText.SetActiveRecursively(false);
			yield return new WaitForSeconds(0.5f);
			AudioSource.PlayClipAtPoint( _soundGetReadyCountdown2, Vector3.zero, VolumeControllerBehaviour._soundVolume );
			_getReadyText.GetComponent<SpriteText>().Text = "Get Ready!\n2";
			_getReadyText.SetActiveRecursively(true);
			yield return new WaitForSeconds(0.5f);
			_getReadyText.SetActiveRecursively(false);
			yield return new WaitForSeconds(0.5f);
			AudioSource.PlayClipAtPoint( _soundGetReadyCountdown1, Vector3.zero, VolumeControllerBehaviour._soundVolume );
			_getReadyText.GetComponent<SpriteText>().Text = "Get Ready!\n1";
			_getReadyText.SetActiveRecursively(true);
			yield return new WaitForSeconds(0.5f);
			_getReadyText.SetActiveRecursively(false);
			yield return new WaitForSeconds(0.5f);
			AudioSource.PlayClipAtPoint( _soundGetReadyCountdownGo, Vector3.zero, VolumeControllerBehaviour._soundVolume );
			_getReadyText.GetComponent<SpriteText>().Text = "Go !";
			_getReadyText.SetActiveRecursively(true);

			_levelMusic.FadeIn();
			
			yield return new WaitForSeconds(0.5f);
			_getReadyText.SetActiveRecursively(false);
		}
		
		// The gun and the timer start only here, after any countdown, so nothing can be shot
		// during the intro.
		_gun.SetEnabled(true);
		
		_startingDone = true;
	}

	/// <summary>
	/// Runs once, started by Update when the timer reaches zero. It shows "Time's up!" for 3
	/// seconds, then moves the GUI camera onto the finish menu, fills in the name and score, picks
	/// a rating and prepares the post.
	/// </summary>
	public System.Collections.IEnumerator OnEndGame()
	{
		_playedAGame = true;
		_startingDone = false;
		// With -1, the check in Update that _time is at least zero fails, so the timer stops, and
		// Escape now saves the highscore and leaves instead of pausing.
		_time = -1f;
	 	_timerText.Text = Mathf.Max(0,_time).ToString("0.00");
		AudioSource.PlayClipAtPoint( _soundEnd, Vector3.zero, VolumeControllerBehaviour._soundVolume );
		_getReadyText.GetComponent<SpriteText>().Text = "Time's up!";
		_getReadyText.SetActiveRecursively(true);
		yield return new WaitForSeconds(3);
		_getReadyText.SetActiveRecursively(false);

		Vector3 guiCamPos = _guiCamera.transform.position;
		guiCamPos.x = _finishMenu.transform.position.x;
		guiCamPos.y = _finishMenu.transform.position.y;

		_guiCamera.transform.position = guiCamPos;
		_finishMenu.SetActiveRecursively(true);
		

		// Fills in the last saved name, or "PressMe" when none is stored.
		_nameField.Text = PlayerPrefs.GetString("PlayerName", "PressMe");
		
		_finishPoints.Text = _points.ToString();

		LevelSettings settings = Levels.GetLevel( _levelType );
		string imageLink = string.Empty;
		
		string description = string.Empty;
		
		// The thresholds are strict and checked from the top down, so the first one exceeded wins.
		// For example, with gold at 1000 and silver at 700, both 850 and exactly 1000 points give
		// "Perfect Score!".
		if( _points > settings._scoreGold )
		{
			_gameOverText.Text = "Exceptional!";
			_gameOverBadge.gameObject.active = true;
			// The second argument selects frame 0, 1 or 2 of animation 0, one per badge tier.
			_gameOverBadge.PlayAnim( 0, 0 );
			
			imageLink = "http://images.example/gardadex_data/chickenblast/gold.png";
		}
		else if( _points > settings._scoreSilber )
		{
			_gameOverText.Text = "Perfect Score!";
			_gameOverBadge.gameObject.active = true;
			_gameOverBadge.PlayAnim( 0, 1 );
			
			imageLink = "http://images.example/gardadex_data/chickenblast/silver.png";
		}
		else if( _points > settings._scoreBronze )
		{
			_gameOverText.Text = "You Rock!";
			_gameOverBadge.gameObject.active = true;
			_gameOverBadge.PlayAnim( 0, 2 );
			
			imageLink = "http://images.example/gardadex_data/chickenblast/bronze.png";
		}
		else if( _points > settings._scoreUnlock )
		{
			_gameOverText.Text = "Well done!";
			// The two lowest ratings hide the badge that Start had hidden, so it stays off.
			_gameOverBadge.gameObject.active = false;
			
			imageLink = "http://images.example/gardadex_data/chickenblast/logo.png";
		}
		else
		{
			_gameOverText.Text = "You can do better!";
			_gameOverBadge.gameObject.active = false;
			
			imageLink = "http://images.example/gardadex_data/chickenblast/logo.png";
		}

		string level = string.Empty;

		// Any level type other than these four throws, which ends the coroutine before the post is
		// prepared.
		switch( settings._levelType )
		{
			case Levels.LevelType.EASTER :
				level = "Easter";
				break;
			case Levels.LevelType.SUMMER :
				level = "Summer";
				break;
			case Levels.LevelType.CHRISTMAS :
				level = "X-Mas";
				break;
			case Levels.LevelType.JUNGLE :
				level = "Jungle";
				break;
			default :
				throw new System.Collections.Generic.KeyNotFoundException("Invalid level chosen...");
		}

		// The caption is the rating in bold, then the points and the level label; the description
		// stays empty.
		string caption = string.Format( "<b>{0}</b> You achieved {1} points at the {2} Level in Chickenblast!", _gameOverText.Text, _points.ToString(), level );
		// This only prepares the post. Publishing happens elsewhere, and its success callback, set
		// in Awake, is OnPublish.
		_facebookBehaviour.PreparePost( caption, description, "https://play.google.com/store/apps/details?id=com.GardaDex.ChickenBlast", "Chicken Blast", imageLink );
	}
	

	

	/// <summary>
	/// Saves the GUI camera position first, because the camera is moved to the pause menu below.
	/// </summary>
	public void OnStartPause()
	{
		_guiCamPrePausePosition = _guiCamera.transform.position;

		_paused = true;
		_pauseMenu.SetActiveRecursively(true);
		
		// A near-zero scale rather than zero: scaled time runs about a thousand times slower, so
		// the timer, the physics and the WaitForSeconds coroutines almost stop.
		Time.timeScale = 0.001f;

		Vector3 guiCamPos = _guiCamera.transform.position;
		guiCamPos.x = _pauseMenuCenter.transform.position.x;
		guiCamPos.y = _pauseMenuCenter.transform.position.y;
		
		_guiCamera.transform.position = guiCamPos;
	}
	
	public void OnPauseOk()
	{
		_guiCamera.transform.position = _guiCamPrePausePosition;
		_pauseMenu.SetActiveRecursively(false);
		_paused = false;
		// Time.timeScale persists across scene loads, so it must be restored before the menu
		// loads, or the next scene would run in slow motion.
		Time.timeScale = 1.0f;

		Application.LoadLevel("mainMenuScene");
	}

	public void OnPauseCancel()
	{
		_guiCamera.transform.position = _guiCamPrePausePosition;
		_pauseMenu.SetActiveRecursively(false);
		_paused = false;
		Time.timeScale = 1.0f;
	}
	
	public void Update()
	{
		// While paused, Escape resumes the round; the timer and all input are skipped.
		if( _paused )
		{
			if( Input.GetKeyDown(KeyCode.Escape) )
			{
				OnPauseCancel();
			}
			return;
		}
		if( Input.GetKeyDown(KeyCode.Escape) )
		{
			// Before and during the intro _time is still at its start value, so Escape pauses then
			// too. After the round it is negative, so Escape saves the local highscore and leaves.
			if( _time >= 0.0f )
			{
				OnStartPause();
			}
			else
			{
				SaveLocalHighscore();
				Application.LoadLevel("mainMenuScene");
			}
		}
		
		// Nothing below runs during the intro or after the round ends, so taps and drags are
		// ignored then.
		if( !_startingDone )
		{
			return;
		}
		
	 	if( _time >= 0.0f )
	 	{
			// Keeping the previous value lets each cue fire exactly once, on the frame the timer
			// crosses its mark, whatever the frame rate. For example, 15.02 to 14.99 triggers the
			// 15-second cue.
			float timeBefore = _time;
			
			_time -= Time.deltaTime;
			
		
		
			if( _time <= 0.0f )
			{
				// Cleared at once so that later frames return early and OnEndGame cannot be
				// started a second time.
				_startingDone = false;
				_levelFinalMusic.FadeOut();
				StartCoroutine( "OnEndGame" );
			}
			
			// if time goes lower than a certain value, play sfx
			// first clap single
			if( timeBefore > 15.0f && _time <= 15.0f )
			{
				// At 15 s the main music fades out over 0.5 s with the first clap. Claps follow at
				// 14.5 and 14 s, and at 13.5 s the final music fades in.
				_levelMusic._fadeTime = 0.5f;
				_levelMusic.FadeOut();
				AudioSource.PlayClipAtPoint( _soundNearEnd, Vector3.zero, VolumeControllerBehaviour._soundVolume );
			}
			
			// then clap fast thrice
			if( timeBefore > 14.5f && _time <= 14.5f )
			{
				AudioSource.PlayClipAtPoint( _soundNearEnd, Vector3.zero, VolumeControllerBehaviour._soundVolume );
			}
			if( timeBefore > 14.0f && _time <= 14.0f )
			{
				AudioSource.PlayClipAtPoint( _soundNearEnd, Vector3.zero, VolumeControllerBehaviour._soundVolume );
			}
			if( timeBefore > 13.5f && _time <= 13.5f )
			{
				AudioSource.PlayClipAtPoint( _soundNearEnd, Vector3.zero, VolumeControllerBehaviour._soundVolume );
				
				_levelFinalMusic._fadeTime = 0.5f;
				_levelFinalMusic.FadeIn();
			}
			
			// and than get faster
			if( timeBefore > 5.0f && _time <= 5.0f )
			{
				AudioSource.PlayClipAtPoint( _soundNearEnd, Vector3.zero, VolumeControllerBehaviour._soundVolume );
			}
			if( timeBefore > 4.0f && _time <= 4.0f )
			{
				AudioSource.PlayClipAtPoint( _soundNearEnd, Vector3.zero, VolumeControllerBehaviour._soundVolume );
			}
			if( timeBefore > 3.0f && _time <= 3.0f )
			{
				AudioSource.PlayClipAtPoint( _soundNearEnd, Vector3.zero, VolumeControllerBehaviour._soundVolume );
			}
			if( timeBefore > 2.0f && _time <= 2.0f )
			{
				AudioSource.PlayClipAtPoint( _soundNearEnd, Vector3.zero, VolumeControllerBehaviour._soundVolume );
			}
			if( timeBefore > 1.0f && _time <= 1.0f )
			{
				AudioSource.PlayClipAtPoint( _soundNearEnd, Vector3.zero, VolumeControllerBehaviour._soundVolume );
			}
	
		 	// The display is clamped, so the last frame shows 0.00 instead of a negative time.
		 	_timerText.Text = Mathf.Max(0,_time).ToString("0.00");
		}
	
	
		// Input code
		for( int iIndex = 0; iIndex < _touches.Length; iIndex++ )
		{
			_touches[iIndex] = ButtonState.NONE;
		}
		// Touches take priority. The mouse fills only slot 0, and only when no touch exists.
		if (Input.touchCount > 0) 
		{
			foreach (Touch touch in Input.touches)
			{
				if(touch.phase == TouchPhase.Began)
				{
					_touches[touch.fingerId] = ButtonState.DOWN;
				}
				else if(touch.phase == TouchPhase.Ended)
				{
					_touches[touch.fingerId] = ButtonState.UP;
				}
				else if(touch.phase == TouchPhase.Canceled)
				{
					_touches[touch.fingerId] = ButtonState.UP;
				}
				else if(touch.phase == TouchPhase.Moved)
				{
					_touches[touch.fingerId] = ButtonState.PRESSED;
				}
				else if(touch.phase == TouchPhase.Stationary)
				{
					_touches[touch.fingerId] = ButtonState.PRESSED;
				}
				
				_touchesPos[touch.fingerId] = touch.position;
			}
		}
		else if (Input.GetMouseButtonDown(0))
		{
			_touches[0] = ButtonState.DOWN;
			_touchesPos[0] = Input.mousePosition;
		}
		else if (Input.GetMouseButton(0))
		{
			_touches[0] = ButtonState.PRESSED;
			_touchesPos[0] = Input.mousePosition;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			_touches[0] = ButtonState.UP;
			_touchesPos[0] = Input.mousePosition;
		}
		
		
		// A new press records the anchor and the camera start, and clears any earlier scroll
		// state.
		if( _touches[0] == ButtonState.DOWN )
		{
			_cursorpressed = true;
			_startedScrolling = false;
			_startCursorDown = _touchesPos[0];
			_camStartPosition = Camera.main.transform.position;
		}
		
		// The lock cancels a drag in progress as well as the pending press.
		if( _cameraLocked )
		{
			_startedScrolling = false;
			_cursorpressed = false;
		}
		
		if( _touches[0] == ButtonState.DOWN || _touches[0] == ButtonState.PRESSED )//scrolling code
		{
			Vector2 distance = CalculateDragDistance( _touchesPos[0] );
			
			// The drag must exceed 20 normalized pixels before scrolling starts; below that, the
			// release counts as a tap.
			if( distance.magnitude > 20.0f && !_startedScrolling )
			{
				_startedScrolling = true;
				// The drag is re-anchored where scrolling begins, so the camera starts from its
				// press position instead of jumping by the threshold.
				_startCursorDown = Input.mousePosition;
			}
			else if( _startedScrolling )
			{
				// move the camera; only x changes, the camera keeps its y and z.
				Vector3 camPos = Camera.main.transform.position;
				// Dragging right moves the camera left. For example, from x 0 a drag of +150
				// normalized pixels with factor 0.01 gives x -1.5, and the result is clamped to
				// the bounds.
				camPos.x = Mathf.Clamp( -distance.x * _dragFactor + _camStartPosition.x, _cameraMinX, _cameraMaxX );
				Camera.main.transform.position = camPos;
			}
		}
		
		if( _touches[0] == ButtonState.UP )
		{
			// A release that never started scrolling becomes a tap at the release position.
			if( !_startedScrolling )
			{
				this.OnFingerTap(0, _touchesPos[0] , 0);
			}
			
			_startedScrolling = false;
			_cursorpressed = false;
		}
		
		// Slots above 0 never scroll; each release of one is a tap.
		for( int iIndex = 1; iIndex < _touches.Length; iIndex++ )
		{
			if( _touches[iIndex] == ButtonState.UP )
			{
				this.OnFingerTap(0, _touchesPos[iIndex] , 0);
			}
		} 
	}
	
	/// <summary>
	/// Only horizontal movement counts, and y stays 0. The distance is scaled to a 480-pixel-wide
	/// reference, so the threshold and drag speed match across resolutions: on a 960-wide screen,
	/// 100 pixels becomes 50.
	/// </summary>
	private Vector2 CalculateDragDistance( Vector2 currentPos )
	{
		float correction = 480.0f / Screen.width;
		
		Vector2 distance = new Vector2();
		distance.x = currentPos.x - _startCursorDown.x;

		distance *= correction;

		return distance;
	}

	/// <summary>
	/// Spawns a floating label 0.1 in front of the position, from the positive prefab for zero or
	/// more points and the negative one otherwise. It then adds the points to the running score.
	/// </summary>
	public void LaunchPoints( Vector3 position, int points )
	{	
		if( points >= 0 )
		{
			GameObject pointsObject = (GameObject)Instantiate( _positivePointsObject,
                          position + new Vector3(0f, 0f, -0.1f),
                          Quaternion.identity );
			
			SpriteText pointsText = pointsObject.GetComponent<SpriteText>();
			pointsText.Text = points.ToString();
		}
		else
		{
			GameObject pointsObject = (GameObject)Instantiate( _negativePointsObject,
                          position + new Vector3(0f, 0f, -0.1f),
                          Quaternion.identity );
			
			SpriteText pointsText = pointsObject.GetComponent<SpriteText>();
			pointsText.Text = points.ToString();
		}
		
		// Negative points lower the score, which can fall below zero.
		_points += points;
		
		_pointsText.Text = _points.ToString();
	}
	
	/// <summary>
	/// Ignores input outside a running round and passes the screen position, with z 0, to the gun.
	/// </summary>
	public void OnFingerTap( int fingerIndex, Vector2 fingerPos,  int tapCount )
	{
		if( !_startingDone )
		{
			return;
		}
		
		Vector3 screenPos = new Vector3( fingerPos.x, fingerPos.y , 0.0f);

		_gun.OnTap( screenPos );
	}
	
	/// <summary>
	/// Left and right swipes hand scrolling to the main camera's CameraBehaviour; other directions
	/// do nothing.
	/// </summary>
	public void OnFingerSwipe(int fingerIndex, Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
	{
		if( !_startingDone )
		{
			return;
		}
		
		CameraBehaviour cam = Camera.main.GetComponent<CameraBehaviour>();
		
		if( direction == FingerGestures.SwipeDirection.Right )
		{
			cam.OnScrollRight();
		}
		else if( direction == FingerGestures.SwipeDirection.Left )
		{
			cam.OnScrollLeft();
		}
	}
	
	/// <summary>
	/// Loads the tables for all levels, adds this entry under the level's scene name, then saves
	/// them all.
	/// </summary>
	public void SaveLocalHighscore()
	{
		LevelSettings settings = Levels.GetLevel( _levelType );
		LocalHighscore highscore = new LocalHighscore();
		highscore.LoadAllHighscores( Levels.GetLevels() );
		highscore.AddEntry( settings._unityscene, _nameField.Text, _points );
		highscore.SaveAllHighscore();
	}

	/// <summary>
	/// Saves the name and the local highscore, then loads this level's scene again for a fresh
	/// round.
	/// </summary>
	public void OnRetry()
	{
		PlayerPrefs.SetString("PlayerName", _nameField.Text);

		SaveLocalHighscore();
		LevelSettings settings = Levels.GetLevel( _levelType );

		Application.LoadLevel(settings._unityscene);
	}
	/// <summary>
	/// The result is handed to the highscore scene through HighscoreBehaviour's static fields, with
	/// action 2 here and 1 in OnPublish. The score is passed as a string.
	/// </summary>
	public void OnContinue()
	{
		PlayerPrefs.SetString("PlayerName", _nameField.Text);
		HighscoreBehaviour._action = 2;
		HighscoreBehaviour._nameToAdd = _nameField.Text;
		HighscoreBehaviour._levelTypeToAdd = _levelType;
		HighscoreBehaviour._scoreToAdd = _points.ToString();

		Application.LoadLevel("highscoreScene");//load the highscore scene the second time, to show the highscore
	}
	
	private void OnFail()
	{
		
	}
	
	/// <summary>
	/// Runs as the success callback registered in Awake. It stores the name and passes the same
	/// result fields as OnContinue.
	/// </summary>
	public void OnPublish()
	{
		PlayerPrefs.SetString("PlayerName", _nameField.Text);
		HighscoreBehaviour._action = 1;
		HighscoreBehaviour._nameToAdd = _nameField.Text;
		HighscoreBehaviour._levelTypeToAdd = _levelType;
		HighscoreBehaviour._scoreToAdd = _points.ToString();
		
		Application.LoadLevel("highscoreScene");//load the highscore scene the second time, to show the highscore
	}
	
	
	
	/// <summary>
	/// Shot handlers share one pattern: copy the particle prefab at the hit, emit a burst and play
	/// a random clip from the matching array. Random.Range with int bounds excludes the upper
	/// bound, so the index always lies within a non-empty array.
	/// </summary>
	public void OnBalloonRedShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _balloonRedDeadParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitBalloon[ UnityEngine.Random.Range(0, _soundHitBalloon.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
	}
	public void OnBalloonGreenShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _balloonGreenDeadParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitBalloon[ UnityEngine.Random.Range(0, _soundHitBalloon.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
	}
	public void OnBalloonBlueShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _balloonBlueDeadParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitBalloon[ UnityEngine.Random.Range(0, _soundHitBalloon.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
	}
	public void OnCanShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _canDeadParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitTin[ UnityEngine.Random.Range(0, _soundHitTin.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
	}
	
	/// <summary>
	/// The boss gets a larger burst of 50 particles.
	/// </summary>
	public void OnBossShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _bossDeadParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 50 );
		
		AudioSource.PlayClipAtPoint( _soundHitChicken[ UnityEngine.Random.Range(0, _soundHitChicken.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
	}
	
	public void OnEggShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _eggDeadParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitEgg[ UnityEngine.Random.Range(0, _soundHitEgg.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
		
		// Each egg hit counts toward the boss unlock.
		_eggsLeft --;
		
		if( _eggsLeft == 0 )
		{
			StartCoroutine("EnableBossChicken");
		}
	}
	
	/// <summary>
	/// Shows a banner for the level, flashing it while the four emitters switch on 0.5 s apart.
	/// After 2 s their emission stops, and then the boss is placed and activated. At least four
	/// emitters must be assigned.
	/// </summary>
	public System.Collections.IEnumerator EnableBossChicken()
	{
		AudioSource.PlayClipAtPoint( _easterUnlocked, Vector3.zero, VolumeControllerBehaviour._soundVolume );
		
		if( _levelType == Levels.LevelType.EASTER )
		{
			_getReadyText.GetComponent<SpriteText>().Text = "EASTER\nBonus!";
		}
		else if( _levelType == Levels.LevelType.SUMMER )
		{
			_getReadyText.GetComponent<SpriteText>().Text = "Boss Ship\nUnlocked!";
		}
		else if( _levelType == Levels.LevelType.CHRISTMAS )
		{
			_getReadyText.GetComponent<SpriteText>().Text = "Santa Claus\nHas Arrived!";
		}
		else if( _levelType == Levels.LevelType.JUNGLE )
		{
			_getReadyText.GetComponent<SpriteText>().Text = "Jungle Special\nUnlocked!";
		}
		else
		{
			// Any other level type throws here, before the boss is shown.
			throw new MissingComponentException("Unvalid level type for boss!");
		}
		_getReadyText.SetActiveRecursively(true);
		
		_emitter[0].gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.5f);
		_getReadyText.SetActiveRecursively(false);
		
		
		_emitter[1].gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.5f);
		_getReadyText.SetActiveRecursively(true);

		
		_emitter[2].gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.5f);
		_getReadyText.SetActiveRecursively(false);
		
		_emitter[3].gameObject.SetActiveRecursively(true);
		yield return new WaitForSeconds(0.5f);
		
		// Turning emit off stops new particles while the ones already spawned finish.
		_emitter[0].emit = false;
		_emitter[1].emit = false;
		_emitter[2].emit = false;
		_emitter[3].emit = false;
		
		
		Vector3 position = _bossChicken.transform.position;
	
		// Only in Easter is the boss moved to the camera's current x and dragging locked, so the
		// boss appears on screen and the view stays on it until OnBossChickenWeg.
		if( _levelType == Levels.LevelType.EASTER )
		{
			_cameraLocked = true;
			position.x = Camera.main.transform.position.x;
		}
		
		_bossChicken.transform.position = position;
		_bossChicken.SetActiveRecursively(true);
	}
	/// <summary>
	/// Releases the drag lock set for the Easter boss.
	/// </summary>
	public void OnBossChickenWeg()
	{
		_cameraLocked = false;
	}
	
	/// <summary>
	/// The hit sound gets quieter with depth: below z 95 it plays at full volume, from 95 to under
	/// 150 at half and beyond that at 30 percent. For example, a sound volume of 0.8 at z 120 plays
	/// at 0.4.
	/// </summary>
	public void OnBirdShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _birdDeadParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		float volume = VolumeControllerBehaviour._soundVolume;
		
		if( position.z < 95.0f )
		{
			//full volume
		}
		else if( position.z < 150.0f )
		{
			volume *= 0.5f;
		}
		else
		{
			volume *= 0.3f;
		}

		AudioSource.PlayClipAtPoint( _soundHitChicken[ UnityEngine.Random.Range(0, _soundHitChicken.Length) ], Vector3.zero, volume );
	}
	public void OnFlowerShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _flowerDeadParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitFlower[ UnityEngine.Random.Range(0, _soundHitFlower.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
	}
	public void OnAppleShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _appleDeadParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHItApple[ UnityEngine.Random.Range(0, _soundHItApple.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
	}
	public void OnBeesShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _appleDeadParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitBees, Vector3.zero, VolumeControllerBehaviour._soundVolume );
	}
	
	public void OnBarrelShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _piratesBarrelParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitFlower[ UnityEngine.Random.Range(0, _soundHitFlower.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
		
		// Barrel hits also count toward the boss unlock.
		_eggsLeft --;
		
		if( _eggsLeft == 0 )
		{
			StartCoroutine("EnableBossChicken");
		}
	}
	public void OnGoldShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _piratesGoldParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitTin[ UnityEngine.Random.Range(0, _soundHitTin.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
	}
	public void OnCoconutShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _piratesCoconutParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitFlower[ UnityEngine.Random.Range(0, _soundHitFlower.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
	} 
	
	public void OnWeihnachtskugelShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _winterWeihnachtskugelParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitFlower[ UnityEngine.Random.Range(0, _soundHitFlower.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
	
		// This target counts toward the boss only in the Jungle level.
		if( _levelType == Levels.LevelType.JUNGLE )
		{
			_eggsLeft --;
			
			if( _eggsLeft == 0 )
			{
				StartCoroutine("EnableBossChicken");
			}
		}
	}
	
	public void OnPackerlShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _winterPackerlParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitFlower[ UnityEngine.Random.Range(0, _soundHitFlower.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
		
		// Every Packerl hit counts toward the boss unlock.
		_eggsLeft --;
		
		if( _eggsLeft == 0 )
		{
			StartCoroutine("EnableBossChicken");
		}
	}
	
	public void OnSharkShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _appleDeadParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitBees, Vector3.zero, VolumeControllerBehaviour._soundVolume );
	}
	
	
	public void OnBossShipShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _canDeadParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitFlower[ UnityEngine.Random.Range(0, _soundHitFlower.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
	}
	
	public void OnJungleFlowerShot( Vector3 position )
	{
		GameObject emitter = (GameObject)Instantiate( _winterWeihnachtskugelParticles.gameObject, position, Quaternion.identity );
		ParticleSystem particles = emitter.GetComponent<ParticleSystem>();
		particles.Emit( 30 );
		
		AudioSource.PlayClipAtPoint( _soundHitFlower[ UnityEngine.Random.Range(0, _soundHitFlower.Length) ], Vector3.zero, VolumeControllerBehaviour._soundVolume );
		
		// Jungle flower hits count toward the boss unlock.
		_eggsLeft --;
		
		if( _eggsLeft == 0 )
		{
			StartCoroutine("EnableBossChicken");
		}
	}
	
	
	
	/// <summary>
	/// Any screen with either side of 1000 pixels or more counts as a tablet: 1024 by 768 does, 960
	/// by 640 does not.
	/// </summary>
	private bool isTablet()
	{
		if( Screen.width >= 1000 || Screen.height >= 1000 )
		{
			return true;
		}
		
		return false;
	}
	
	public GUIStyle buttonStyle;

	public void OnGUI()
	{
		if( ConstantSettings._isPro )
		{
			return;
		}
	}
}
