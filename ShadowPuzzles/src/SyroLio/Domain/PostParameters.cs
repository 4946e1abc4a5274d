namespace SyroLio.Domain
{
	/// <summary>
	/// What a social post carries; with a Photo the photo file is posted with the message.
	/// </summary>
	public sealed class PostParameters
	{
		public readonly string Subject;
		public readonly string Message;
		public readonly string PhotoPath;
		public readonly string Link;

		public PostParameters(string subject, string message, string photoPath, string link)
		{
			Subject = subject;
			Message = message;
			PhotoPath = photoPath;
			Link = link;
		}

		public Photo Photo { get; set; }
	}
}
