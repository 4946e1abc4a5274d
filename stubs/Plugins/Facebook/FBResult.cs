// Stands in for the Facebook SDK's FBResult: the answer to a call, with the JSON in Text and a message in Error on failure.
public class FBResult
{
	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }

	public string Error { get; private set; }
}
