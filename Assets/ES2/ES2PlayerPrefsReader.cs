/*
 * Reads data kept in a PlayerPrefs key as Base64 text, decoding it into a memory stream for the
 * binary reader; a missing key gives an empty stream.
 */
using System.IO;
using UnityEngine;

internal sealed class ES2PlayerPrefsReader : ES2Reader
{
	public ES2PlayerPrefsReader (ES2Settings settings)
	{
		this.settings = settings;
		stream = CreateStream ();
		formatReader = new ES2BinaryReader (settings, stream);
	}

	Stream CreateStream ()
	{
		if (!PlayerPrefs.HasKey (settings.filenameData.playerPrefsPath)) {
			return new MemoryStream ();
		}

		byte[] bytes = System.Convert.FromBase64String (PlayerPrefs.GetString (settings.filenameData.playerPrefsPath));

		// PlayerPrefs.GetString is appending nulls onto the end of a string made from a byte array.
		MemoryStream mStream = new MemoryStream (bytes);
		// Trailing zero bytes are cut one at a time from the end, so [5, 7, 0, 0] shrinks to [5,
		// 7].
		if (mStream.Length > 0) {
			mStream.Position = mStream.Length - 1;
			while (mStream.ReadByte() == 0) {
				mStream.SetLength (mStream.Length - 1);
				mStream.Position = mStream.Length - 1;
			}
		}

		mStream.Position = 0;
		return mStream;
	}
}
