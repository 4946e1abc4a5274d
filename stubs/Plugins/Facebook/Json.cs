// Stands in for the Facebook SDK's MiniJSON: JSON text to and from Dictionary<string, object>, List<object>, long, double, string, bool and null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>Null when the text is null or not valid JSON.</summary>
		public static object Deserialize(string json)
		{
			if (json == null)
			{
				return null;
			}
			try
			{
				int at = 0;
				object value = ReadValue(json, ref at);
				SkipSpace(json, ref at);
				return at == json.Length ? value : null;
			}
			catch (FormatException)
			{
				return null;
			}
		}

		public static string Serialize(object value)
		{
			var builder = new StringBuilder();
			Write(builder, value);
			return builder.ToString();
		}

		private static void SkipSpace(string json, ref int at)
		{
			while (at < json.Length && char.IsWhiteSpace(json[at]))
			{
				at++;
			}
		}

		private static char Next(string json, ref int at)
		{
			if (at >= json.Length)
			{
				throw new FormatException("Unexpected end of JSON.");
			}
			return json[at++];
		}

		private static void Expect(string json, ref int at, char expected)
		{
			SkipSpace(json, ref at);
			if (Next(json, ref at) != expected)
			{
				throw new FormatException("Expected '" + expected + "'.");
			}
		}

		private static object ReadValue(string json, ref int at)
		{
			SkipSpace(json, ref at);
			char c = at < json.Length ? json[at] : '\0';
			switch (c)
			{
				case '{':
					at++;
					var table = new Dictionary<string, object>();
					SkipSpace(json, ref at);
					if (at < json.Length && json[at] == '}')
					{
						at++;
						return table;
					}
					while (true)
					{
						Expect(json, ref at, '"');
						string key = ReadString(json, ref at);
						Expect(json, ref at, ':');
						table[key] = ReadValue(json, ref at);
						if (EndOfGroup(json, ref at, '}'))
						{
							return table;
						}
					}
				case '[':
					at++;
					var list = new List<object>();
					SkipSpace(json, ref at);
					if (at < json.Length && json[at] == ']')
					{
						at++;
						return list;
					}
					while (true)
					{
						list.Add(ReadValue(json, ref at));
						if (EndOfGroup(json, ref at, ']'))
						{
							return list;
						}
					}
				case '"':
					at++;
					return ReadString(json, ref at);
				default:
					int start = at;
					while (at < json.Length && "+-.0123456789eEtrufalsn".IndexOf(json[at]) >= 0)
					{
						at++;
					}
					string word = json.Substring(start, at - start);
					switch (word)
					{
						case "true":
							return true;
						case "false":
							return false;
						case "null":
							return null;
					}
					long whole;
					if (word.IndexOfAny(new[] { '.', 'e', 'E' }) < 0 && long.TryParse(word, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out whole))
					{
						return whole;
					}
					double number;
					if (double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
					{
						return number;
					}
					throw new FormatException("Bad JSON value at " + start + ".");
			}
		}

		/// <summary>Reads the mark after an item: true at the closing mark, false at a comma.</summary>
		private static bool EndOfGroup(string json, ref int at, char closing)
		{
			SkipSpace(json, ref at);
			char c = Next(json, ref at);
			if (c != ',' && c != closing)
			{
				throw new FormatException("Expected ',' or '" + closing + "'.");
			}
			return c == closing;
		}

		/// <summary>Reads the rest of a string whose opening quote was read.</summary>
		private static string ReadString(string json, ref int at)
		{
			var builder = new StringBuilder();
			for (char c = Next(json, ref at); c != '"'; c = Next(json, ref at))
			{
				if (c != '\\')
				{
					builder.Append(c);
					continue;
				}
				c = Next(json, ref at);
				switch (c)
				{
					case 'b': builder.Append('\b'); break;
					case 'f': builder.Append('\f'); break;
					case 'n': builder.Append('\n'); break;
					case 'r': builder.Append('\r'); break;
					case 't': builder.Append('\t'); break;
					case 'u':
						if (at + 4 > json.Length)
						{
							throw new FormatException("Bad \\u escape.");
						}
						builder.Append((char)int.Parse(json.Substring(at, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture));
						at += 4;
						break;
					default: builder.Append(c); break;
				}
			}
			return builder.ToString();
		}

		private static void Write(StringBuilder builder, object value)
		{
			switch (value)
			{
				case null:
					builder.Append("null");
					break;
				case string text:
					WriteString(builder, text);
					break;
				case bool flag:
					builder.Append(flag ? "true" : "false");
					break;
				case IDictionary table:
					builder.Append('{');
					bool firstEntry = true;
					foreach (DictionaryEntry entry in table)
					{
						builder.Append(firstEntry ? "" : ",");
						firstEntry = false;
						WriteString(builder, entry.Key.ToString());
						builder.Append(':');
						Write(builder, entry.Value);
					}
					builder.Append('}');
					break;
				case IList list:
					builder.Append('[');
					for (int i = 0; i < list.Count; i++)
					{
						builder.Append(i == 0 ? "" : ",");
						Write(builder, list[i]);
					}
					builder.Append(']');
					break;
				case char letter:
					WriteString(builder, letter.ToString());
					break;
				case float single:
					builder.Append(single.ToString("R", CultureInfo.InvariantCulture));
					break;
				case double real:
					builder.Append(real.ToString("R", CultureInfo.InvariantCulture));
					break;
				case IConvertible number when value.GetType().IsPrimitive || value is decimal:
					builder.Append(number.ToString(CultureInfo.InvariantCulture));
					break;
				default:
					WriteString(builder, value.ToString());
					break;
			}
		}

		private static void WriteString(StringBuilder builder, string text)
		{
			builder.Append('"');
			foreach (char c in text)
			{
				switch (c)
				{
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\b': builder.Append("\\b"); break;
					case '\f': builder.Append("\\f"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					default:
						if (c < ' ')
						{
							builder.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
						}
						else
						{
							builder.Append(c);
						}
						break;
				}
			}
			builder.Append('"');
		}
	}
}
