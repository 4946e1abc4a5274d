// Stands in for UnityEngine.Behaviour: a component that can be switched on and off.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		private bool _enabled = true;

		/// <summary>Switching a MonoBehaviour on an active object calls its OnEnable or OnDisable.</summary>
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value)
				{
					return;
				}
				_enabled = value;
				MonoBehaviour behaviour = this as MonoBehaviour;
				if (behaviour != null)
				{
					Engine.SyncBehaviour(behaviour);
				}
			}
		}
	}
}
