using System.IO;
using System.ComponentModel;

[EditorBrowsable (EditorBrowsableState.Never)]
public sealed class ES2FileWriter : ES2Writer
{
	public ES2FileWriter (ES2Settings settings)
	{
		this.settings = settings;
		stream = CreateStream ();
		formatWriter = new ES2BinaryWriter (settings, stream);
	}

	public override void Store (Stream stream)
	{
		formatWriter.Dispose ();
		ES2FileUtility.Delete (settings.filenameData.filePath + "tmp");
	}

	/// <summary>
	/// Creates the parent directory first, because opening a file inside a missing folder would
	/// fail.
	/// </summary>
	protected override Stream CreateStorageStream ()
	{
		if (!ES2DirectoryUtility.Exists (settings.filenameData.directoryPath))
			ES2DirectoryUtility.CreateDirectory (settings.filenameData.directoryPath);
		return ES2FileUtility.CreateFileStream (settings.filenameData.filePath, settings.fileMode);
	}

	/// <summary>
	/// Writes are staged in memory in Speed and ReadAll modes, or else in a sibling file named with
	/// "tmp" appended; this method never opens the target path itself.
	/// </summary>
	Stream CreateStream ()
	{
		if (settings.optimizeMode != ES2Settings.OptimizeMode.LowMemory)
			return new MemoryStream ();

		if (!ES2DirectoryUtility.Exists (settings.filenameData.directoryPath))
			ES2DirectoryUtility.CreateDirectory (settings.filenameData.directoryPath);
		return ES2FileUtility.CreateFileStream (settings.filenameData.filePath + "tmp", ES2Settings.ES2FileMode.Create);
	}

	protected override bool MayRequireOverwrite ()
	{
		return ES2FileUtility.Exists (settings.filenameData.filePath);
	}
}
