// Stand-in for UnityEngine.UI.Text: shows a string.
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public virtual string text { get; set; } = "";
	}
}
