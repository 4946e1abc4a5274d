// Stands in for the namespace UnityEngine.Assertions, which the code imports but whose members it never calls.
namespace UnityEngine.Assertions
{
	internal static class AssertionsNamespace
	{
	}
}
