// Stand-in for the FingerGestures plug-in: the finger-down event, the swipe directions and the
// toolbox's tap and long press on the object under the finger.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection { Right, Left, Up, Down }

	public delegate void FingerDownEventHandler(int fingerIndex, Vector2 fingerPos);
	public static event FingerDownEventHandler OnFingerDown;

	public float longPressDuration = 1f;
	/// <summary>How far, in pixels, a finger may move and still tap or press.</summary>
	public float moveTolerance = 10f;

	bool _down, _moved, _pressed;
	Vector2 _downPos;
	float _heldTime;

	public void Update()
	{
		foreach (Touch touch in Input.touches)
			if (touch.phase == TouchPhase.Began && OnFingerDown != null) OnFingerDown(touch.fingerId, touch.position);

		Vector2 pos = Input.mousePosition;
		if (Input.GetMouseButtonDown(0))
		{
			_down = true;
			_moved = _pressed = false;
			_downPos = pos;
			_heldTime = 0f;
			if (OnFingerDown != null) OnFingerDown(0, pos);
		}
		else if (Input.GetMouseButton(0) && _down)
		{
			_moved |= (pos - _downPos).magnitude > moveTolerance;
			_heldTime += Time.deltaTime;
			if (!_moved && !_pressed && _heldTime >= longPressDuration)
			{
				_pressed = true;
				Raise(pos, "RaiseLongPress", 0, pos);
			}
		}
		else if (Input.GetMouseButtonUp(0) && _down)
		{
			_down = false;
			if (!_moved && !_pressed && (pos - _downPos).magnitude <= moveTolerance)
			{
				Raise(pos, "RaiseTap", 0, pos, 1);
			}
		}
	}

	/// <summary>
	/// Calls the toolbox method (RaiseTap, RaiseLongPress) of the toolbox components on the nearest
	/// object under the screen point; those components are compiled with the game, so by name.
	/// </summary>
	static void Raise(Vector2 screenPos, string method, params object[] args)
	{
		Camera cam = Camera.main;
		if (cam == null) return;
		RaycastHit[] hits = Physics.RaycastAll(cam.ScreenPointToRay(screenPos));
		if (hits.Length == 0) return;
		RaycastHit nearest = hits[0];
		foreach (RaycastHit hit in hits) if (hit.distance < nearest.distance) nearest = hit;
		foreach (TBComponent c in nearest.collider.gameObject.GetComponents<TBComponent>())
		{
			System.Reflection.MethodInfo m = c.GetType().GetMethod(method);
			if (m != null) m.Invoke(c, args);
		}
	}
}

public class TBComponent : MonoBehaviour
{
	public delegate void EventHandler<T>(T sender) where T : TBComponent;

	public class Message
	{
		public bool enabled = true;
		public string methodName;
		/// <summary>The object that gets the message; this component's own when not set.</summary>
		public GameObject target;

		public Message(string methodName) { this.methodName = methodName; }
	}

	public int FingerIndex { get; protected set; }
	public Vector2 FingerPos { get; protected set; }

	/// <summary>Sends the message to its target with this component as the argument.</summary>
	protected bool Send(Message msg)
	{
		if (!msg.enabled) return false;
		GameObject target = msg.target != null ? msg.target : gameObject;
		target.SendMessage(msg.methodName, this, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
