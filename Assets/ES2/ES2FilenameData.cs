using System.IO;

/// <summary>
/// The parts of an identifier "path?tag=name".
/// </summary>
public sealed class ES2FilenameData
{
	public string filePath;
	public string tag = "";

	public ES2FilenameData (string identifier)
	{
		int query = identifier.IndexOf ('?');
		filePath = query < 0 ? identifier : identifier.Substring (0, query);
		if (query >= 0 && identifier.Substring (query + 1).StartsWith ("tag="))
			tag = identifier.Substring (query + 5);
	}

	/// <summary>
	/// The folder holding filePath; for a bare file name, the current folder.
	/// </summary>
	public string directoryPath {
		get { return Path.GetDirectoryName (Path.GetFullPath (filePath)); }
	}

	public string playerPrefsPath {
		get { return filePath; }
	}

	/// <summary>
	/// The path without its extension, as Resources.Load takes it.
	/// </summary>
	public string resourcesPath {
		get { return Path.ChangeExtension (filePath, null); }
	}

	public string extension {
		get { return Path.GetExtension (filePath); }
	}

	public bool IsURL ()
	{
		return filePath.StartsWith ("http://") || filePath.StartsWith ("https://");
	}

	public bool HasTag ()
	{
		return tag != "";
	}
}
