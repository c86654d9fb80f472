// Stand-in for the Unity engine (not rebuilt): Transform – position, rotation and scale in a parent/child hierarchy.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Derives world position, rotation and scale from the local values through the parent chain.
	/// Setting the parent goes through EngineHost.ChangeActivity, so Awake, OnEnable and OnDisable
	/// follow whenever the move changes an object's activity.
	/// </summary>
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		internal Quaternion localRotation = Quaternion.identity;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return parentT == null ? localPosition : parentT.rotation * Mul(parentT.lossyScale, localPosition) + parentT.position; }
			set { localPosition = parentT == null ? value : Div(Quaternion.Inverse(parentT.rotation) * (value - parentT.position), parentT.lossyScale); }
		}

		public Quaternion rotation {
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		internal Vector3 lossyScale => parentT == null ? localScale : Mul(parentT.lossyScale, localScale);

		// As in Unity, the child keeps its place in the world.
		public Transform parent {
			get { return parentT; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				Vector3 s = lossyScale;
				EngineHost.ChangeActivity(gameObject, () => {
					Attach(value);
					position = p;
					rotation = r;
					localScale = (object)value == null ? s : Div(s, value.lossyScale);
				});
			}
		}

		internal void Attach(Transform p)
		{
			if (parentT != null) {
				parentT.children.Remove(this);
			}
			parentT = p;
			if (p != null) {
				p.children.Add(this);
			}
		}

		// A descendant by path "a/b", one name per level (inactive ones too).
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.children.Find(c => c.name == part);
				if (t == null) {
					return null;
				}
			}
			return t;
		}

		public Transform FindChild(string name)
		{
			return Find(name);
		}

		public void Rotate(Vector3 eulerAngles)
		{
			localRotation = localRotation * Quaternion.Euler(eulerAngles);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}

		static Vector3 Mul(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
		}
	}
}
