// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform). There is no engine here: Host.cs sends the messages and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) {
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static void Destroy(Object o) {
			Host.doomed.Add(o);
		}

		public static void DestroyObject(Object o) {
			Host.doomed.Add(o);
		}

		public static void DontDestroyOnLoad(Object o) {
			Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
			while (t.parent != null) t = t.parent;
			t.gameObject.kept = true;
		}

		public static T FindObjectOfType<T>() where T : Object {
			foreach (GameObject go in Host.objects.ToArray()) {
				T c = go.activeInHierarchy ? go.GetComponent<T>() : null;
				if (c != null) return c;
			}
			return null;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value) {
			active = value;
			Host.Refresh(this);
		}

		public T AddComponent<T>() where T : Component {
			T c = (T)Activator.CreateInstance(typeof(T), true);
			c.gameObject = this;
			components.Add(c);
			Host.Refresh(this);
			return c;
		}

		public T GetComponent<T>() {
			foreach (Component c in components) {
				if (c is T) return (T)(object)c;
			}
			return default(T);
		}

		public T GetComponentInChildren<T>() {
			T found = GetComponent<T>();
			for (int i = 0; found == null && i < transform.childCount; i++) {
				found = transform.GetChild(i).gameObject.GetComponentInChildren<T>();
			}
			return found;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() {
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get { return on; }
			set { on = value; Host.Refresh(gameObject); }
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, live, started;
		internal readonly List<Routine> routines = new List<Routine>();

		/// <summary>
		/// Runs the routine to its first yield now, then once a frame while what it yielded is ready.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Launch(new Routine(routine));
		}

		public void StartCoroutine(string methodName) {
			Launch(new Routine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null)) { name = methodName });
		}

		void Launch(Routine r) {
			routines.Add(r);
			Host.Step(this, r);
		}

		public void StopCoroutine(IEnumerator routine) {
			routines.RemoveAll(r => r.first == routine);
		}

		/// <summary>Stops the routines started under that method's name.</summary>
		public void StopCoroutine(string methodName) {
			routines.RemoveAll(r => r.name == methodName);
		}

		public void StopAllCoroutines() {
			routines.Clear();
		}
	}

	public class Transform : Component {
		readonly List<Transform> children = new List<Transform>();
		Transform up;
		Vector3 angles;

		internal Transform() {
			localScale = new Vector3(1, 1, 1);
		}

		public Transform parent { get { return up; } }

		public void SetParent(Transform p) {
			if (up != null) up.children.Remove(this);
			up = p;
			if (p != null) p.children.Add(this);
			Host.Refresh(gameObject);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) {
			return children[index];
		}

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; }

		/// <summary>
		/// Kept in 0..360 as Unity returns them, so -10 reads back as 350.
		/// </summary>
		public Vector3 localEulerAngles {
			get { return angles; }
			set { angles = Wrap(value); }
		}

		public Vector3 eulerAngles {
			get {
				Vector3 sum = angles;
				for (Transform p = up; p != null; p = p.up) sum = sum + p.angles;
				return Wrap(sum);
			}
		}

		public void Translate(float x, float y, float z) {
			localPosition = localPosition + new Vector3(x, y, z);
		}

		static float Wrap(float a) {
			a %= 360f;
			return a < 0 ? a + 360f : a;
		}

		static Vector3 Wrap(Vector3 v) {
			return new Vector3(Wrap(v.x), Wrap(v.y), Wrap(v.z));
		}
	}
}
