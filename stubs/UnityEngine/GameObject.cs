// Stand-in for the Unity engine (not rebuilt): GameObject – components, activity, lookup by name and tag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class GameObject : Object
	{
		public int layer;
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		internal bool self = true;	// activeSelf
		internal bool asset;		// a Resources.Load placeholder: never in the scene
		internal bool keep;			// DontDestroyOnLoad

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { go = this };
			components.Add(transform);
			EngineHost.gameObjects.Add(this);
		}

		public Transform transform { get; private set; }

		public bool active {
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		internal bool activeInHierarchy => !destroyed && self && (transform.parentT == null ? !asset : transform.parentT.gameObject.activeInHierarchy);
		/// <summary>
		/// A missing Renderer or Animation is added and returned here, whereas Unity's renderer and
		/// animation shortcuts give null when the object has none.
		/// </summary>
		public Renderer renderer => Made<Renderer>();
		public Animation animation => Made<Animation>();

		internal T Made<T>() where T : Component
		{
			return GetComponent<T>() ?? AddComponent<T>();
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components) {
				if (c is T found) {
					return found;
				}
			}
			return default(T);
		}

		public Component GetComponent(string type)
		{
			return components.Find(c => c.GetType().Name == type);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		// Required components first; then the new one's serialized defaults, Awake and OnEnable (when active).
		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (components.Find(c => r.type.IsInstanceOfType(c)) == null) {
					AddComponent(r.type);
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.go = this;
			Defaults(component, 0);
			components.Add(component);
			if (component is MonoBehaviour mb) {
				EngineHost.Refresh(mb);
			}
			return component;
		}

		// As Unity's serializer leaves a new component: public strings "", arrays and lists empty,
		// [Serializable] class fields new instances (themselves filled the same way); object references null.
		static void Defaults(object target, int depth)
		{
			for (Type t = target.GetType(); t != null && t.Namespace != "UnityEngine"; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public)) {
					Type ft = f.FieldType;
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(target) != null) {
						continue;
					}
					if (ft == typeof(string)) {
						f.SetValue(target, "");
					} else if (ft.IsArray) {
						f.SetValue(target, Array.CreateInstance(ft.GetElementType(), 0));
					} else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) {
						f.SetValue(target, Activator.CreateInstance(ft));
					} else if (depth < 7 && ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !ft.IsAbstract && !typeof(Object).IsAssignableFrom(ft)
							&& !typeof(Delegate).IsAssignableFrom(ft) && !(ft.Namespace ?? "").StartsWith("System")
							&& ft.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
						object value = Activator.CreateInstance(ft, true);
						Defaults(value, depth + 1);
						f.SetValue(target, value);
					}
				}
			}
		}

		public void SetActive(bool value)
		{
			EngineHost.ChangeActivity(this, () => self = value);
		}

		public void SetActiveRecursively(bool state)
		{
			EngineHost.ChangeActivity(this, () => {
				foreach (GameObject g in Tree()) {
					g.self = state;
				}
			});
		}

		// This object and everything under it, parents first.
		internal List<GameObject> Tree()
		{
			List<GameObject> list = new List<GameObject> { this };
			for (int i = 0; i < list.Count; i++) {
				foreach (Transform child in list[i].transform.children) {
					list.Add(child.gameObject);
				}
			}
			return list;
		}

		// An active object by name, or by a path "a/b/c" from an active object named "a".
		public static GameObject Find(string name)
		{
			string[] parts = name.Split(new[] { '/' }, 2);
			foreach (GameObject g in EngineHost.gameObjects) {
				if (g.activeInHierarchy && g.name == parts[0]) {
					if (parts.Length == 1) {
						return g;
					}
					Transform t = g.transform.Find(parts[1]);
					if (t != null && t.gameObject.activeInHierarchy) {
						return t.gameObject;
					}
				}
			}
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// In this stub, a tag that no object carries gives an empty array, even if the tag was
			// never defined; Unity throws for a tag that is not defined in its tag manager.
			return EngineHost.gameObjects.FindAll(g => g.activeInHierarchy && g.tag == tag).ToArray();
		}
	}
}
