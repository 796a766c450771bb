using UnityEngine;

public static class TextHelper {

	/// <summary>
	/// Puts the text on the system clipboard.
	/// </summary>
	public static void CopyToPasteboard(string text)
	{
		GUIUtility.systemCopyBuffer = text;
	}
}
