/*
 * Reads saved data from a byte array using default settings.
 */
using System.IO;

public sealed class ES2MemoryReader : ES2Reader
{
	public ES2MemoryReader (byte[] bytes)
	{
		settings = new ES2Settings ();
		stream = new MemoryStream (bytes);
		formatReader = new ES2BinaryReader (settings, stream);
	}
}
