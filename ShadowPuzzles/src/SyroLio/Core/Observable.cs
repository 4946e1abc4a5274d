using System;
using System.Collections.Generic;

namespace SyroLio.Core
{
	/// <summary>
	/// SetChanged notifies every observer at once, over a copy of the list, so observers may add or remove
	/// themselves during the call. The list is not serialised.
	/// </summary>
	public class Observable
	{
		[NonSerialized]
		private List<IObserver> _observers;

		public void AddObserver(IObserver observer)
		{
			if (_observers == null)
				_observers = new List<IObserver>();
			if (!_observers.Contains(observer))
				_observers.Add(observer);
		}

		public void RemoveObserver(IObserver observer)
		{
			if (_observers != null)
				_observers.Remove(observer);
		}

		public void SetChanged()
		{
			if (_observers == null)
				return;

			foreach (IObserver observer in _observers.ToArray())
				observer.OnObjectChanged(this);
		}
	}
}
