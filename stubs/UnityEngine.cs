// Plain stand-in for the Unity engine: only the types and members that the scripts in src/ call,
// plus the few that the example needs to build a scene. It lets the scripts build and run outside
// Unity; it renders nothing and plays no sound: an AudioSource only keeps its clip, time and state.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

public class Component {
	public GameObject gameObject;
	public Transform transform { get { return gameObject.transform; } }
	public string name { get { return gameObject.name; } }
	public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
}

public class Behaviour : Component {
}

public class MonoBehaviour : Behaviour {
}

public class GameObject {
	static List<GameObject> all = new List<GameObject>();
	List<Component> components = new List<Component>();
	public string name;
	public Transform transform;

	public GameObject(string name) {
		this.name = name;
		transform = AddComponent<Transform>();
		all.Add(this);
	}

	public static GameObject Find(string name) {
		return all.Find(o => o.name == name);
	}

	public static void Destroy(GameObject obj) {
		all.Remove(obj);
	}

	public T AddComponent<T>() where T : Component, new() {
		T c = new T();
		c.gameObject = this;
		components.Add(c);
		return c;
	}

	public T GetComponent<T>() where T : Component {
		foreach (Component c in components)
			if (c is T) return (T)c;
		return null;
	}

	/// <summary>
	/// Calls the named method, public or not, on each component that has it.
	/// </summary>
	public void SendMessage(string methodName) {
		foreach (Component c in components.ToArray()) {
			MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
			if (m != null) m.Invoke(c, null);
		}
	}
}

public class Transform : Component {
	Transform _parent;
	List<Transform> children = new List<Transform>();

	public Transform parent {
		get { return _parent; }
		set {
			if (_parent != null) _parent.children.Remove(this);
			_parent = value;
			if (value != null) value.children.Add(this);
		}
	}

	public int childCount { get { return children.Count; } }

	public Transform GetChild(int index) { return children[index]; }

	/// <summary>
	/// The direct child of that name, or null.
	/// </summary>
	public Transform FindChild(string name) {
		return children.Find(t => t.name == name);
	}
}

public class AudioClip {
	public string name;
	public float length;

	public AudioClip(string name, float length) {
		this.name = name;
		this.length = length;
	}
}

public class AudioSource : Behaviour {
	public AudioClip clip;
	public float time;
	public float volume = 1;
	public bool loop;
	public bool isPlaying { get; private set; }
	/// <summary>
	/// The clip that PlayOneShot fired last, so the example can show it.
	/// </summary>
	public AudioClip lastOneShot;

	public void Play() { isPlaying = true; }
	public void Pause() { isPlaying = false; }
	public void Stop() { isPlaying = false; time = 0; }
	public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
}

public struct Color {
	public float r, g, b, a;

	public Color(float r, float g, float b) {
		this.r = r;
		this.g = g;
		this.b = b;
		a = 1;
	}
}

public struct Color32 {
	public byte r, g, b, a;

	public Color32(byte r, byte g, byte b, byte a) {
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}

	public static implicit operator Color(Color32 c) {
		return new Color(c.r / 255f, c.g / 255f, c.b / 255f) { a = c.a / 255f };
	}
}
}
