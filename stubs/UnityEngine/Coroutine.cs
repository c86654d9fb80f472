// Stand-in for the Unity engine (not rebuilt): Coroutine – a running IEnumerator and what it waits for.
using System;
using System.Collections;

namespace UnityEngine
{
	/// <summary>
	/// Holds one started routine and what it last yielded; EngineHost.Step resumes it, and an
	/// exception thrown inside the routine is printed and ends it.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal bool done;
		IEnumerator routine;
		object wait;
		int frame, tick;
		double resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			this.owner = owner;
			this.routine = routine;
			this.name = name;
		}

		bool OwnerRuns()
		{
			if (!done && (owner.destroyed || !owner.gameObject.activeInHierarchy)) {
				done = true;
			}
			return !done;
		}

		// Resumes after Update, never in the frame it yielded in.
		internal bool Ready()
		{
			if (!OwnerRuns() || EngineHost.frameCount <= frame || wait is WaitForEndOfFrame) {
				return false;
			}
			if (wait is WaitForSeconds) {
				return Time.now >= resumeAt;
			}
			if (wait is AsyncOperation op) {
				return op.isDone;
			}
			if (wait is Coroutine c) {
				return c.done;
			}
			return true;
		}

		internal bool ReadyAtEndOfFrame()
		{
			return wait is WaitForEndOfFrame && tick < EngineHost.eofTick && OwnerRuns();
		}

		internal void Advance()
		{
			bool more;
			try {
				more = routine.MoveNext();
			} catch (Exception e) {
				EngineHost.Print(e.ToString());
				more = false;
			}
			if (!more || done) {
				done = true;
				return;
			}
			wait = routine.Current;
			frame = EngineHost.frameCount;
			tick = EngineHost.eofTick;
			if (wait is WaitForSeconds w) {
				resumeAt = Time.now + w.seconds;
			}
		}
	}
}
