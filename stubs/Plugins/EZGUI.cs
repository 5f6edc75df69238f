// Stand-in for the EZ GUI plug-in: the sprite text, text field, toggle button and packed sprite
// members the scripts call. Nothing is drawn; the host reads their state.
using System.Collections.Generic;
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string Text = "";
	public Color Color = Color.white;
}

public class UITextField : MonoBehaviour
{
	public string Text = "";
}

public class UIStateToggleBtn : MonoBehaviour
{
	public int StateNum { get; private set; }
	public void SetState(int stateNum) { StateNum = stateNum; }
}

public class UVAnimation
{
	public string name;
	public int index;
	public int frameCount;
	/// <summary>Frames a second.</summary>
	public float framerate;
	public bool loop;
}

/// <summary>
/// Plays the animations the host gives it; animation 0 is the default, and a one-shot animation
/// that ends plays the default again.
/// </summary>
public class PackedSprite : MonoBehaviour
{
	public List<UVAnimation> animations = new List<UVAnimation>();
	int _current;
	float _timer;

	public int CurFrame { get; private set; }
	public int CurAnimIndex { get { return _current; } }

	public UVAnimation AddAnim(string name, int frameCount, float framerate, bool loop)
	{
		var anim = new UVAnimation { name = name, index = animations.Count, frameCount = frameCount, framerate = framerate, loop = loop };
		animations.Add(anim);
		return anim;
	}

	public void PlayAnim(int index) { PlayAnim(index, 0); }

	public void PlayAnim(int index, int frame)
	{
		_current = index;
		CurFrame = frame;
		_timer = 0f;
	}

	public void PlayAnim(string name)
	{
		UVAnimation anim = GetAnim(name);
		if (anim == null) Debug.LogWarning("Animation \"" + name + "\" not found on " + this.name);
		else PlayAnim(anim.index);
	}

	public UVAnimation GetCurAnim() { return _current < animations.Count ? animations[_current] : null; }
	public UVAnimation GetAnim(string name) { return animations.Find(a => a.name == name); }

	public void Update()
	{
		UVAnimation anim = GetCurAnim();
		if (anim == null || anim.framerate <= 0f) return;
		_timer += Time.deltaTime;
		while (_timer >= 1f / anim.framerate)
		{
			_timer -= 1f / anim.framerate;
			if (CurFrame + 1 < anim.frameCount) CurFrame++;
			else if (anim.loop) CurFrame = 0;
			else if (_current != 0) { PlayAnim(0); return; }
			else return;
		}
	}

	protected override void OnClone()
	{
		animations = animations.ConvertAll(a => new UVAnimation { name = a.name, index = a.index, frameCount = a.frameCount, framerate = a.framerate, loop = a.loop });
	}
}
