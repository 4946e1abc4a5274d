namespace SyroLio.Core
{
	/// <summary>
	/// An image downloaded at run time and stored in the documents folder under FileName.
	/// </summary>
	public class DynamicImage
	{
		public string FileName { get; protected set; }
	}
}
