/*
 * Receives Observable.SetChanged calls, which pass the changed object itself.
 */
namespace SyroLio.Core
{
	public interface IObserver
	{
		void OnObjectChanged(Observable observable);
	}
}
