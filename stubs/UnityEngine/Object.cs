// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Transform, Behaviour, MonoBehaviour). Not Unity: a plain model that lets the game's scripts run
// under the example's frame loop (see Engine.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static T Instantiate<T>(T original) where T : Object
		{
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy = Clone(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToList()) {
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			copy.transform.position = source.transform.position;
			if (copy.activeInHierarchy) Engine.Awaken(copy);
			return (T)map[original];
		}

		static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag };
			copy.activeSelf = source.activeSelf;
			copy.transform.SetParent(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var c in source.components.Where(c => !(c is Transform))) {
				map[c] = copy.AddComponentOfType(c.GetType(), false);
			}
			foreach (var child in source.transform.children) Clone(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Copies every instance field declared below Component, private ones included, and
			// maps references into the copied hierarchy; Unity copies only serialized fields, so a
			// private field that Unity would reset to its initializer keeps the source's value
			// here.
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType) {
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object v = f.GetValue(from);
					if (v is Object o && map.TryGetValue(o, out Object mapped)) v = mapped;
					f.SetValue(to, v);
				}
			}
		}

		/// <summary>
		/// Takes effect at once, so the object equals null right away, whereas Unity waits until
		/// the end of the frame; no OnDisable is sent before OnDestroy, unlike Unity, which calls
		/// OnDisable first.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go) {
				foreach (var child in go.transform.children.ToList()) Destroy(child.gameObject);
				foreach (var c in go.components.ToList()) Destroy(c);
				go.transform.SetParent(null);
				Engine.objects.Remove(go);
			} else if (obj is Component c) {
				c.gameObject.components.Remove(c);
				if (c.awoken) Engine.SendTo(c, "OnDestroy");
			}
			obj.destroyed = true;
		}

		public static void Destroy(Object obj, float seconds)
		{
			if (obj != null) Engine.Schedule(seconds, obj, () => Destroy(obj));
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return other is Object o && this == o; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; } = true;
		public Transform transform { get; }
		internal readonly List<Component> components = new List<Component>();

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			transform.Attach(this);
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			// Turning an object off sends nothing here, whereas Unity calls OnDisable on its
			// enabled behaviours.
			if (!was && activeInHierarchy) Engine.Awaken(this);
		}

		public T GetComponent<T>() where T : class
		{
			T found = components.OfType<T>().FirstOrDefault();
			if (found == null && typeof(EditorPart).IsAssignableFrom(typeof(T))) {
				found = (T)(object)AddComponentOfType(typeof(T), true);
			}
			return found;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponentOfType(typeof(T), true);
		}

		internal Component AddComponentOfType(Type type, bool awaken)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.Attach(this);
			components.Add(c);
			if (awaken && activeInHierarchy) Engine.Awaken(c);
			return c;
		}

		public static GameObject Find(string path)
		{
			string[] parts = path.Split('/');
			if (parts.Length == 1) return Engine.objects.FirstOrDefault(o => o.name == path && o.activeInHierarchy);
			foreach (var root in Engine.objects.Where(o => o.transform.parent == null && o.name == parts[0] && o.activeSelf)) {
				Transform t = root.transform.Find(string.Join("/", parts.Skip(1)));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; private set; }
		public Transform transform { get { return gameObject.transform; } }
		internal bool awoken, started;

		internal void Attach(GameObject owner)
		{
			gameObject = owner;
			name = owner.name;
		}

		public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
	}

	// Marks the engine's display-only kinds: one is added on first request, standing in for what
	// the editor put on the object.
	public class EditorPart : Component { }

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform newParent)
		{
			// Keeps localPosition, so the world position moves with the new parent; Unity's
			// SetParent keeps the world position by default.
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.gameObject.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public Vector3 lossyScale {
			get { return parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale); }
		}

		/// <summary>
		/// World position comes only from the parent's position and lossy scale; this Transform has
		/// no rotation, which Unity's would apply.
		/// </summary>
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition); }
			set {
				if (parent == null) { localPosition = value; return; }
				Vector3 s = parent.lossyScale, d = value - parent.position;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time)
		{
			Engine.Schedule(time, this, () => Engine.SendTo(this, methodName), methodName);
		}

		public void CancelInvoke(string methodName)
		{
			Engine.CancelInvoke(this, methodName);
		}

		public void SendMessage(string methodName, object value = null)
		{
			Engine.SendMessage(gameObject, methodName, value);
		}
	}
}
