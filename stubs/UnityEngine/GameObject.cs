// Stand-in for the Unity engine (UnityEngine): GameObject (components, activation, tags, look-ups, messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		Transform tr;
		bool selfActive = true;
		internal bool keepOnLoad;
		internal bool isAsset;
		string objTag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
		{
			foreach (Type t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}
		internal GameObject(string name, bool rect)
		{
			this.name = name;
			tr = rect ? new RectTransform() : new Transform();
			Attach(tr);
			EngineHost.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return tr; } }
		/// <summary>
		/// Any string is accepted here, and CompareTag and the tag look-ups below just compare
		/// strings and find nothing for an unknown tag; Unity throws for a tag not defined in its
		/// tag list.
		/// </summary>
		public string tag { get { return objTag; } set { objTag = value; } }
		public bool CompareTag(string t) { return objTag == t; }

		public bool activeSelf { get { return selfActive; } }
		// An asset (a registered prefab) is in no scene: never active, gets no messages.
		public bool activeInHierarchy { get { return selfActive && !isAsset && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		internal bool ActiveInTree { get { return selfActive && (tr.parent == null || tr.parent.gameObject.ActiveInTree); } }
		internal void SetActiveRaw(bool value) { selfActive = value; }
		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			EngineHost.ChangeHierarchy(this, () => selfActive = value);
		}

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}
		internal List<GameObject> Subtree()
		{
			List<GameObject> list = new List<GameObject>();
			Collect(list);
			return list;
		}
		void Collect(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform t in tr.children.ToArray()) t.gameObject.Collect(list);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return tr;
			if (type == typeof(RectTransform)) return tr is RectTransform ? tr : tr.BecomeRect();
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (activeInHierarchy) EngineHost.Wake(c);
			return c;
		}
		internal void ReplaceTransform(Transform t) { components[components.IndexOf(tr)] = t; tr = t; t.go = this; }

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
			return null;
		}
		public T[] GetComponents<T>() { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }
		public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }

		public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T), false); }
		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			Component[] all = GetComponentsInChildren(type, includeInactive);
			return all.Length > 0 ? all[0] : null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			if (includeInactive || ActiveInTree) InChildren(type, includeInactive, found);
			return found.ToArray();
		}
		void InChildren(Type type, bool includeInactive, List<Component> found)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c)) found.Add(c);
			foreach (Transform t in tr.children)
				if (includeInactive || t.gameObject.activeSelf) t.gameObject.InChildren(type, includeInactive, found);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			if (activeInHierarchy)
				foreach (Component c in components.ToArray())
					if (!c.destroyed && Messages.Send(c, methodName, value)) received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects only: a name, or a path of names with '/'.
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in EngineHost.objects)
			{
				if (go.destroyed || go.name != parts[0] || !go.activeInHierarchy) continue;
				if (name.StartsWith("/") && go.tr.parent != null) continue;
				Transform t = parts.Length == 1 ? go.tr : go.tr.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return EngineHost.objects.FindAll(go => !go.destroyed && go.objTag == tag && go.activeInHierarchy).ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
