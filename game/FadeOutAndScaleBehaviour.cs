/*
 * Fades the material colour's alpha from 1 to 0 over _fadeTime while growing the object and moving
 * it vertically, then destroys it once the Fader stops.
 */
using UnityEngine;
using Irrelevant;


public class FadeOutAndScaleBehaviour : MonoBehaviour
{
		
	public Fader _fader;
	
	public float _scalePerSec = 0.1f;
	public float _fadeTime = 1f;
	public float _upSpeed = -1f;
	public string _colorName = "_MainColor";
		
	void Awake()
	{
		_fader = new Fader();
		_fader.SetTo( 1 );
		_fader.FadeTo( 0, _fadeTime );
	}
	
	void Update()
	{
		_fader.Update( Time.deltaTime );
		if( ! _fader.IsFading() ) {
			gameObject.active = false;
			DestroyImmediate( gameObject );
		}
		else {
			// _colorName must name a colour property of the material.
			Color col = gameObject.renderer.material.GetColor( _colorName );
			col.a = _fader.GetValue();
			gameObject.renderer.material.SetColor( _colorName, col );
			
			
			Vector3 scale = gameObject.transform.localScale;
			float increment = _scalePerSec*Time.deltaTime;
			scale+= new Vector3( increment, increment, increment );
			gameObject.transform.localScale = scale;
		
			
			Vector3 position = gameObject.transform.position;
			// The default _upSpeed of -1 moves the object down one unit per second.
			position.y += Time.deltaTime*_upSpeed;
			gameObject.transform.position = position;
		}
	}
}
