/*
 * Holds one result: responders wait in a list until the first Complete, which stores the value and
 * success flag and answers each of them; later Complete calls are ignored.
 */
using System.Collections.Generic;

namespace SyroLio.Core
{
	/// <summary>
	/// Completes once; a responder added after completion is answered at once.
	/// </summary>
	public sealed class AsyncToken<T>
	{
		private readonly List<Responder<T>> _responders = new List<Responder<T>>();
		private bool _isCompleted;
		private bool _success;
		private T _value;

		public void AddResponder(Responder<T> responder)
		{
			if (_isCompleted)
				responder.Respond(_value, _success);
			else
				_responders.Add(responder);
		}

		internal void Complete(T value, bool success)
		{
			if (_isCompleted)
				return;

			// Set first, so a responder added from inside a callback is answered at once.
			_isCompleted = true;
			_value = value;
			_success = success;
			foreach (Responder<T> responder in _responders.ToArray())
				responder.Respond(value, success);
			_responders.Clear();
		}
	}
}
