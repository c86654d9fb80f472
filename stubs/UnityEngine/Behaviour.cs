// Stand-in for the Unity engine (not rebuilt): Behaviour – a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				isEnabled = value;
				if (this is MonoBehaviour mb && go != null) {
					EngineHost.Refresh(mb);
				}
			}
		}
	}
}
