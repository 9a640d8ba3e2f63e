/*
 * Passes directory checks and creation straight through to System.IO.Directory.
 */
using System.IO;

public static class ES2DirectoryUtility
{
	public static bool Exists (string path)
	{
		return Directory.Exists (path);
	}

	public static void CreateDirectory (string path)
	{
		Directory.CreateDirectory (path);
	}
}
