/*
 * Sets the sibling AudioSource's volume from VolumeControllerBehaviour's sound or music level at
 * Start, and again each frame only while the component stays enabled.
 */
using UnityEngine;

public class AudioAdaptToGameVolume : MonoBehaviour
{
	AudioSource _source;
	public bool _isSfx = true;
	public bool _onlyAdaptOnStart = true;
	
	public void Awake()
	{
		_source = gameObject.GetComponent<AudioSource>();
	}
	
	public void Start()
	{
		if( _isSfx )
			_source.volume = VolumeControllerBehaviour._soundVolume;
		else
			_source.volume = VolumeControllerBehaviour._musicVolume;		
		
		// Disabling stops Unity's Update calls, so the volume stays fixed after Start.
		if( _onlyAdaptOnStart )
			this.enabled = false;
	}
	
	public void Update()
	{
		if( _isSfx )
			_source.volume = VolumeControllerBehaviour._soundVolume;
		else
			_source.volume = VolumeControllerBehaviour._musicVolume;		
	}
}
