/*
 * Opens a saved file for the binary format reader, loading every byte into memory in ReadAll mode
 * and otherwise reading straight from an open file stream.
 */
using System.IO;
using UnityEngine;

internal sealed class ES2FileReader : ES2Reader
{
	public ES2FileReader (ES2Settings settings)
	{
		this.settings = settings;
		stream = CreateStream ();
		formatReader = new ES2BinaryReader (settings, stream);
	}

	Stream CreateStream ()
	{
		// Create a memory stream from all the file bytes
		if (settings.optimizeMode == ES2Settings.OptimizeMode.ReadAll) {
			return new MemoryStream (ES2FileUtility.ReadAllBytes (settings.filenameData.filePath));
		}
		return ES2FileUtility.CreateFileStream (settings.filenameData.filePath, ES2Settings.ES2FileMode.Open);
	}
}
