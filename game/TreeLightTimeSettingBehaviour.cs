/*
 * On Awake, sets the framerate of the sprite's idle animation to _frameTime.
 */
using UnityEngine;

public class TreeLightTimeSettingBehaviour : MonoBehaviour {
	public float _frameTime			= 0.5f;
	
	public void Awake() {
		PackedSprite sprite = GetComponent<PackedSprite>();
		sprite.GetAnim("idle").framerate = _frameTime;
	}
	
}
