using System.IO;

public static class ES2FileUtility
{
	public static byte [] ReadAllBytes (string path)
	{
		return File.ReadAllBytes (path);
	}

	/// <summary>
	/// Create opens the file for reading too, because a LowMemory save copies back out of its
	/// staging file.
	/// </summary>
	public static Stream CreateFileStream (string path, ES2Settings.ES2FileMode fileMode)
	{
		if (fileMode == ES2Settings.ES2FileMode.Create)
			return new FileStream (path, FileMode.Create, FileAccess.ReadWrite);
		if (fileMode == ES2Settings.ES2FileMode.Append)
			return new FileStream (path, FileMode.Append, FileAccess.Write);
		return new FileStream (path, FileMode.Open, FileAccess.Read);
	}

	public static void Delete (string path)
	{
		File.Delete (path);
	}

	public static bool Exists (string path)
	{
		return File.Exists (path);
	}
}
