// Stands in for the DOTween library: only its namespace, which one game file imports and never uses.
namespace DG.Tweening
{
	internal static class NamespaceMarker
	{
	}
}
