// Stand-in for the Unity engine's coroutine types (YieldInstruction, Coroutine, WaitForSeconds,
// AsyncOperation), written for this project from the way the game calls them.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		readonly IEnumerator routine;
		internal bool done;
		internal int lastFrame;
		Coroutine waiter;
		object wait;
		float resumeAt;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			this.routine = routine;
		}

		// Resumes when the yielded condition is met; stops for good once its object is gone or inactive.
		internal void TryResume()
		{
			if (done) return;
			if (owner.destroyed || !owner.gameObject.activeInHierarchy)
			{
				done = true;
				return;
			}
			if (wait is WaitForSeconds && Time.time < resumeAt) return;
			if (wait is Coroutine c && !c.done) return;
			if (wait is AsyncOperation op && !op.isDone) return;
			Step();
		}

		internal void Step()
		{
			lastFrame = Time.frameCount;
			bool more;
			try { more = routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (done) return;
			if (!more)
			{
				done = true;
				if (waiter != null) waiter.TryResume();
				return;
			}
			wait = routine.Current;
			if (wait is WaitForSeconds w) resumeAt = Time.time + w.seconds;
			if (wait is Coroutine child && !child.done) child.waiter = this;
		}
	}
}
