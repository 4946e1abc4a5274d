using System;

namespace SyroLio.Core
{
	/// <summary>
	/// Callbacks for an AsyncToken; the one-callback form is called on success and on failure.
	/// </summary>
	public sealed class Responder<T>
	{
		private readonly Action<T> _result;
		private readonly Action<T> _fault;

		public Responder(Action<T> result, Action<T> fault)
		{
			_result = result;
			_fault = fault;
		}

		public Responder(Action<T> complete)
			: this(complete, complete)
		{
		}

		internal void Respond(T value, bool success)
		{
			Action<T> callback = success ? _result : _fault;
			if (callback != null)
				callback(value);
		}
	}
}
