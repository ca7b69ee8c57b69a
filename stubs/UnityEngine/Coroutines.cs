// Stand-in for the Unity engine (UnityEngine): coroutine yield instructions (run by the player loop in Engine.cs).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }

	// Resumes after the given seconds of scaled time.
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object wait;
		internal int waitFrame, waitPhase;
		internal double resumeAt;
		internal bool done;

		internal Coroutine() { }
	}
}
