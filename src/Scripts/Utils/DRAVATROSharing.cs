using UnityEngine;

/// <summary>
/// Hands a text on to the device's sharing.
/// </summary>
public static class DRAVATROSharing
{
	public static void Share(string aSubject, string aText, string aUrl)
	{
		Application.OpenURL("mailto:?subject=" + System.Uri.EscapeDataString(aSubject) + "&body=" + System.Uri.EscapeDataString(aText + " " + aUrl));
	}
}
