// Stand-in for the Unity engine's object model (UnityEngine): objects, components and their life
// cycle, driven frame by frame by a host program through Engine. No rendering.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool _destroyed;
		public virtual string name { get; set; }

		internal virtual bool IsDead { get { return _destroyed; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.IsDead; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b)) return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }
		public override bool Equals(object o) { return o is Object other ? this == other : o == null && !Alive(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			var map = new Dictionary<Object, Object>();
			Engine._suspendWake++;
			GameObject clone;
			try
			{
				clone = CloneTree(source, map);
				foreach (var pair in map)
					if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			finally { Engine._suspendWake--; }
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Engine.Wake(clone);
			return original is Component ? map[original] : clone;
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			// Every object in the copied tree gets "(Clone)" appended, children included; Unity
			// appends it only to the root of the copy.
			var clone = new GameObject(source.name + "(Clone)");
			clone._active = source._active;
			clone.tag = source.tag;
			map[source] = clone;
			map[source.transform] = clone.transform;
			clone.transform._localPosition = source.transform._localPosition;
			clone.transform._localRotation = source.transform._localRotation;
			clone.transform._localScale = source.transform._localScale;
			foreach (Component c in source._components)
			{
				if (c is Transform) continue;
				var copy = (Component)Activator.CreateInstance(c.GetType());
				copy._gameObject = clone;
				clone._components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform._children)
				CloneTree(child.gameObject, map).transform.SetParentLocal(clone.transform);
			return clone;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = f.GetValue(from);
					if (value is Object o && map.TryGetValue(o, out Object mapped)) value = mapped;
					else if (value is Material m) value = m.Copy();
					f.SetValue(to, value);
				}
			}
			to._gameObject = (GameObject)map[from.gameObject];
			to._awoken = to._started = to._enableCalled = false;
			to.OnClone();
		}

		public static void Destroy(Object obj)
		{
			// Destruction happens at once here; Unity delays Destroy until after the current
			// Update loop, so the object still exists for the rest of that loop.
			DestroyImmediate(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (!Alive(obj)) return;
			if (obj is GameObject go) Engine.DestroyObject(go);
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb && mb._enableCalled) { mb._enableCalled = false; Engine.Call(mb, "OnDisable"); }
				c._destroyed = true;
				c.gameObject._components.Remove(c);
			}
			else obj._destroyed = true;
		}

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj is Component c ? c.gameObject : (GameObject)obj;
			go._persistent = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> _components = new List<Component>();
		internal bool _active = true;
		internal bool _persistent;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			var t = new Transform();
			t._gameObject = this;
			_components.Add(t);
			Engine._objects.Add(this);
			foreach (Type type in components) AddComponent(type);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return (Transform)_components[0]; } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public bool active
		{
			get { return _active; }
			set
			{
				if (_active == value) return;
				_active = value;
				if (value) Engine.Wake(this, false);
				else Engine.Sleep(this);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (Transform child in transform._children.ToArray()) child.gameObject.SetActiveRecursively(state);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in _components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : Component
		{
			return _components.OfType<T>().ToArray();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c._gameObject = this;
			_components.Add(c);
			if (c is MonoBehaviour) Engine.Wake(this, false);
			return c;
		}

		public static GameObject Find(string name)
		{
			// Only an exact name matches here; Unity also accepts a path with '/' that walks down
			// the hierarchy.
			return Engine.Objects.FirstOrDefault(go => go.name == name);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

		/// <summary>Calls every method of that name on this object's scripts, public or not.</summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in _components.ToArray())
			{
				if (!(c is MonoBehaviour)) continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				Engine.Invoke(c, m, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject _gameObject;
		internal bool _awoken, _started, _enableCalled;

		internal override bool IsDead { get { return _destroyed || ReferenceEquals(_gameObject, null) || _gameObject._destroyed; } }

		public override string name { get { return _gameObject.name; } set { _gameObject.name = value; } }
		public GameObject gameObject { get { return _gameObject; } }
		public Transform transform { get { return _gameObject.transform; } }
		public Collider collider { get { return _gameObject.collider; } }
		public Renderer renderer { get { return _gameObject.renderer; } }
		public T GetComponent<T>() where T : Component { return _gameObject.GetComponent<T>(); }

		/// <summary>Called on a fresh copy made by Instantiate, after its fields are copied.</summary>
		protected internal virtual void OnClone() { }
	}

	public class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb && mb._awoken && _gameObject._active)
				{
					if (value && !_enableCalled) { _enableCalled = true; Engine.Call(mb, "OnEnable"); }
					else if (!value && _enableCalled) { _enableCalled = false; Engine.Call(mb, "OnDisable"); }
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine { _owner = this, _routine = routine };
			Engine._coroutines.Add(co);
			co.Step();
			return co;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, null);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float _seconds;
		public WaitForSeconds(float seconds) { _seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour _owner;
		internal IEnumerator _routine;
		internal double _resumeAt;
		internal int _frame;
		internal bool _done;

		internal void Step()
		{
			try
			{
				if (!_routine.MoveNext()) { _done = true; return; }
			}
			catch (Exception e)
			{
				_done = true;
				Engine.LogException(e);
				return;
			}
			_frame = Engine._frameCount;
			// Anything yielded besides WaitForSeconds, even a Coroutine or a WWW, lets the routine
			// resume on the next frame; Unity waits for the nested coroutine to end or the
			// download to finish.
			_resumeAt = _routine.Current is WaitForSeconds w ? Time._time + w._seconds : Time._time;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Vector3 _localPosition;
		internal Quaternion _localRotation = Quaternion.identity;
		internal Vector3 _localScale = Vector3.one;
		internal Transform _parent;
		internal List<Transform> _children = new List<Transform>();

		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }

		public Vector3 lossyScale
		{
			get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
		}

		public Vector3 position
		{
			get { return _parent == null ? _localPosition : _parent.position + _parent.rotation * Vector3.Scale(_parent.lossyScale, _localPosition); }
			set
			{
				if (_parent == null) { _localPosition = value; return; }
				Vector3 local = Quaternion.Inverse(_parent.rotation) * (value - _parent.position);
				Vector3 s = _parent.lossyScale;
				_localPosition = new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
			}
		}

		public Quaternion rotation
		{
			get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
			set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		/// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				SetParentLocal(value);
				position = p;
				rotation = r;
			}
		}

		internal void SetParentLocal(Transform parent)
		{
			if (_parent != null) _parent._children.Remove(this);
			_parent = parent;
			if (parent != null) parent._children.Add(this);
		}

		public IEnumerator GetEnumerator() { return _children.ToArray().GetEnumerator(); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
