// Stand-in for the Unity engine (not rebuilt): UnityEngine.Object – names, the "destroyed equals null" check, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Registers every new object in EngineHost.live and treats a destroyed one as null.
	/// Instantiate copies the whole hierarchy and wakes the copy, and Destroy only queues the
	/// object until the frame ends. Unlike Unity, members of a destroyed object still answer here
	/// instead of throwing a MissingReferenceException.
	/// </summary>
	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public Object()
		{
			EngineHost.live.Add(this);
		}

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return (object)a == b;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static Object Instantiate(Object original)
		{
			Transform t = original is GameObject g ? g.transform : original is Component c ? c.transform : null;
			return t == null ? Clone(original, Vector3.zero, Quaternion.identity) : Clone(original, t.position, t.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position, rotation);
		}

		// Acts at the end of the frame (see EngineHost.Step).
		public static void Destroy(Object obj)
		{
			if ((object)obj != null && !obj.destroyed) {
				EngineHost.pendingDestroy.Add(obj);
			}
		}

		public static Object[] FindObjectsOfType(Type type)
		{
			return EngineHost.OfType(type, o => o is GameObject g ? g.activeInHierarchy : !(o is Component c) || (c.gameObject != null && c.gameObject.activeInHierarchy));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parentT != null) {
				go = go.transform.parentT.gameObject;
			}
			go.keep = true;
		}

		// Copies a GameObject (or a component's GameObject) with its children and components; references
		// into the original hierarchy point into the copy. The copy wakes (Awake, OnEnable) once placed.
		static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null) {
				Object copy = (Object)original.MemberwiseClone();
				EngineHost.live.Add(copy);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject root = Copy(source, null, map);
			root.name = source.name + "(Clone)";
			root.transform.position = position;
			root.transform.rotation = rotation;
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component from && !(from is Transform)) {
					CopyFields(from, (Component)pair.Value, map);
				}
			}
			EngineHost.Scripts(root.Tree()).ForEach(EngineHost.Refresh);
			return map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer, self = source.self };
			copy.transform.Attach(parent);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					Component k = (Component)Activator.CreateInstance(c.GetType(), true);
					k.go = copy;
					copy.components.Add(k);
					map[c] = k;
				}
			}
			foreach (Transform child in source.transform.children) {
				Copy(child.gameObject, copy.transform, map);
			}
			return copy;
		}

		// Every field of the component's own classes (any access level); arrays and lists are copied,
		// event handlers are not.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			// Unlike Unity's Instantiate, which copies only serialized fields, this copies private
			// and non-serialized fields too. Any reference other than an engine object, an array
			// or a List is shared with the original instead of duplicated.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) {
						f.SetValue(to, Remap(f.GetValue(from), map));
					}
				}
			}
			if (from is Behaviour b) {
				((Behaviour)to).isEnabled = b.isEnabled;
			}
			to.Cloned();
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) {
				return map.TryGetValue(o, out Object copy) ? copy : o;
			}
			if (value is Array array) {
				Array result = (Array)array.Clone();
				for (int i = 0; i < result.Length; i++) {
					if (result.GetValue(i) is Object e && map.TryGetValue(e, out Object copy)) {
						result.SetValue(copy, i);
					}
				}
				return result;
			}
			if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)) {
				IList result = (IList)Activator.CreateInstance(value.GetType());
				foreach (object e in list) {
					result.Add(e is Object eo && map.TryGetValue(eo, out Object copy) ? copy : e);
				}
				return result;
			}
			return value;
		}
	}
}
