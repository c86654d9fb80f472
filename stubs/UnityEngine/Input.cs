// Stand-in for the Unity engine (not rebuilt): Input – the pointer and keys, as the host drives them (EngineHost.Pointer*, KeyUp).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		internal static Vector3 nextPosition;
		internal static bool nextDown, nextUp;
		internal static HashSet<KeyCode> nextKeysUp = new HashSet<KeyCode>();
		static Vector3 position;
		static bool down, up;
		static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

		public static Vector3 mousePosition => position;

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		// What the host asked for since the last frame holds during this one.
		internal static void BeginFrame()
		{
			position = nextPosition;
			down = nextDown;
			up = nextUp;
			keysUp.UnionWith(nextKeysUp);
			nextDown = nextUp = false;
			nextKeysUp.Clear();
		}

		internal static void EndFrame()
		{
			down = up = false;
			keysUp.Clear();
		}

		internal static void Reset()
		{
			EndFrame();
			nextDown = nextUp = false;
			position = nextPosition = Vector3.zero;
			nextKeysUp.Clear();
		}
	}
}
