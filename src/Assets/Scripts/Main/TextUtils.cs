using UnityEngine;
using System.Text;

public static class TextUtils
{
	// Re-wraps the words (split at spaces and line breaks) into lines of at most maxCharsPerLine; a longer word keeps its own line.
	public static string WordWrap(string text, int maxCharsPerLine)
	{
		StringBuilder sb = new StringBuilder();
		int lineLength = 0;
		foreach (string word in text.Split(new char[] { ' ', '\n', '\r' }, System.StringSplitOptions.RemoveEmptyEntries)) {
			// The first word on a line never gets a break before it, so a word longer than
			// maxCharsPerLine sits alone on its own line.
			if (lineLength > 0 && lineLength + 1 + word.Length > maxCharsPerLine) {
				sb.Append('\n');
				lineLength = 0;
			} else if (lineLength > 0) {
				sb.Append(' ');
				lineLength++;
			}
			sb.Append(word);
			lineLength += word.Length;
		}
		// Empty or whitespace-only text returns an empty string.
		return sb.ToString();
	}
}
