using System.IO;
using UnityEngine;

internal sealed class ES2ResourcesReader : ES2Reader
{
	public ES2ResourcesReader (ES2Settings settings)
	{
		// A wrong extension only logs an error, and loading still proceeds.
		if (settings.filenameData.extension != ".bytes") {
			Debug.LogError ("Easy Save 2 Error: Can only load files from Resources with the extension '.bytes'.");
		}
		this.settings = settings;
		// Resources.Load gives null when nothing exists at the path, and the cast gives null when
		// the asset is not a TextAsset; then, as for a missing PlayerPrefs key, the stream is empty.
		TextAsset textAsset = Resources.Load (settings.filenameData.resourcesPath) as TextAsset;
		if (textAsset == null) {
			Debug.LogError ("Easy Save 2 Error: The data, tag, file or folder you are looking for does not exist. Please ensure that ES2.Exists(string identifier) returns true before calling this method.");
		}
		formatReader = ES2FormatReader.Create (settings, new MemoryStream (textAsset == null ? new byte [0] : textAsset.bytes));
	}
}
