/// <summary>
/// Where and how a save or load works. An identifier is a path, or a PlayerPrefs key, with an
/// optional "?tag=name".
/// </summary>
public sealed class ES2Settings
{
	public enum SaveLocation { File, PlayerPrefs, Resources }

	public enum OptimizeMode { Speed, LowMemory, ReadAll }

	public enum ES2FileMode { Create, Append, Open }

	public ES2FilenameData filenameData;
	public SaveLocation saveLocation = SaveLocation.File;
	public OptimizeMode optimizeMode = OptimizeMode.Speed;
	public ES2FileMode fileMode = ES2FileMode.Create;
	public string tag = "";
	public int bufferSize = 4096;

	public ES2Settings ()
	{
	}

	public ES2Settings (string identifier)
	{
		filenameData = new ES2FilenameData (identifier);
		tag = filenameData.tag;
	}
}
