// Stands in for Prime31's AbstractManager: nothing native calls back here, so initialize has nothing to set up.
using System;

namespace Prime31
{
	public static class AbstractManager
	{
		public static void initialize(Type managerType)
		{
		}
	}
}
