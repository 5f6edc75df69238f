/*
 * Fades the object's AudioSource between silence and a target volume using a Fader that Update
 * advances each frame; the target is the smaller of _maxVolume and the shared music volume.
 */
using UnityEngine;
using Irrelevant;


public class AudioControllerClass : MonoBehaviour
{
		
	Fader _fader;
	public AudioSource _audioSource;
	public float _maxVolume;
	public float _fadeTime = 2f;
	public bool _fadeInOnStart = true;
		
	public void Awake()
	{
		_audioSource = gameObject.GetComponent<AudioSource>();
		_fader = new Fader();
	}
	
	public void Start()
	{
		if( _fadeInOnStart ) {
			_audioSource.volume = 0f;
			_fader.SetTo( 0 );
			_fader.FadeTo( Mathf.Min(_maxVolume, VolumeControllerBehaviour._musicVolume), _fadeTime );
		}
	}
	
	public void Update()
	{		
		// Volume is only written while a fade runs, so the source keeps its last value once the
		// fade ends.
		if( _fader.IsFading() ) {
			_fader.Update( Time.deltaTime );
			_audioSource.volume = _fader.GetValue();	
		}
	}
	
	public void FadeIn()
	{
		_fader.FadeTo( Mathf.Min(_maxVolume, VolumeControllerBehaviour._musicVolume), _fadeTime );
		_audioSource.volume = 0f;
		if( !_audioSource.isPlaying )
			_audioSource.Play();	
	}
	
	public void FadeOut()
	{
		_fader.FadeTo( 0, _fadeTime );	
	}
}
