// Stand-in for the native share sheet: prints the text and the image that would be shared.
using UnityEngine;

public static class NativeShare
{
	public static void Share(string text, string imagePath)
	{
		Host.Out.WriteLine("[share] " + text + " (" + imagePath + ")");
	}
}
