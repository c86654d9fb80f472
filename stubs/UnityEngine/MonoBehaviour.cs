// Stand-in for the Unity engine (not rebuilt): MonoBehaviour – scripts; their messages are called by EngineHost.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, on, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Run(routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineHost.Method(GetType(), methodName);
			if (m == null) {
				EngineHost.Print("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return Run((IEnumerator)m.Invoke(this, EngineHost.Args(m, new[] { value })), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			EngineHost.StopCoroutines(this, methodName);
		}

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// Runs the routine at once up to its first yield; EngineHost.Step resumes it.
		Coroutine Run(IEnumerator routine, string methodName)
		{
			if (!gameObject.activeInHierarchy) {
				EngineHost.Print("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(this, routine, methodName);
			EngineHost.coroutines.Add(c);
			c.Advance();
			return c;
		}
	}
}
