using System.Runtime.Serialization;
using SyroLio.Core;

namespace SyroLio.Domain
{
	/// <summary>
	/// Base of the observable domain models.
	/// </summary>
	public class DomainObject : Observable
	{
		protected DomainObject()
		{
		}

		protected DomainObject(SerializationInfo info, StreamingContext context)
		{
		}
	}
}
