// Stands in for UnityEngine.MonoBehaviour: a script the frame loop drives through its message methods, with coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool Awoken;
		internal bool Started;
		/// <summary>OnEnable has run and OnDisable has not run since.</summary>
		internal bool EnableCalled;

		/// <summary>Runs the routine to its first yield now; the frame loop resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(this, routine);
			Engine.Coroutines.Add(coroutine);
			Engine.Step(coroutine);
			return coroutine;
		}
	}
}
