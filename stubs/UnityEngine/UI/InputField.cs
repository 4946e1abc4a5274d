// Stand-in for UnityEngine.UI.InputField: holds the typed text; onEndEdit fires when typing ends.
using System.Text;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class InputField : Selectable
	{
		public enum ContentType
		{
			IntegerNumber = 2
		}

		public class SubmitEvent : UnityEvent<string>
		{
		}

		public SubmitEvent onEndEdit = new SubmitEvent();

		public ContentType contentType { get; set; }

		public string text { get; set; } = "";

		// What typing enters: an integer field accepts only digits and a leading minus sign.
		internal void Type(string input)
		{
			if (contentType == ContentType.IntegerNumber)
			{
				StringBuilder digits = new StringBuilder();
				foreach (char c in input)
				{
					if (char.IsDigit(c) || (c == '-' && digits.Length == 0))
					{
						digits.Append(c);
					}
				}
				input = digits.ToString();
			}
			text = input;
			onEndEdit.Invoke(text);
		}
	}
}
