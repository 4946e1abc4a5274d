// Stands in for Unity's yield instructions: YieldInstruction, Coroutine and AsyncOperation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	/// <summary>A running routine: a stack of enumerators (nested ones on top).</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour Owner;
		internal readonly Stack<IEnumerator> Routines = new Stack<IEnumerator>();
		internal bool Done;
		internal int SteppedFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Owner = owner;
			Routines.Push(routine);
		}
	}

	/// <summary>A scene load, which the frame loop builds at the next frame.</summary>
	public class AsyncOperation : YieldInstruction
	{
	}
}
