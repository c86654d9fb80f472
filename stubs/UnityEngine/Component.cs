// Stand-in for the Unity engine (not rebuilt): Component – a part of a GameObject.
namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;

		public GameObject gameObject => go;
		public Transform transform => go.transform;

		public override string name {
			get { return go.name; }
			set { go.name = value; }
		}

		public bool active {
			get { return go.active; }
			set { go.active = value; }
		}

		public Renderer renderer => go.renderer;
		public AudioSource audio => go.Made<AudioSource>();
		public Animation animation => go.animation;

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}

		// Called on a copy made by Instantiate once its fields are copied.
		internal virtual void Cloned()
		{
		}
	}
}
