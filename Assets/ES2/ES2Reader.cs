/*
 * Base for readers that load tagged values. Subclasses set settings, stream and formatReader, and
 * each read passes the tag and the keys of the requested type to ReadHeader before reading the
 * value with the ES2Type registered for that type. Create chooses the reader from the settings'
 * save location.
 */
using System;
using UnityEngine;
using System.ComponentModel;

public abstract class ES2Reader : IDisposable
{
	[EditorBrowsableAttribute (EditorBrowsableState.Never)]
	public ES2FormatReader formatReader;

	public System.IO.Stream stream;

	public ES2Settings settings;

	protected ES2Reader ()
	{
	}

	#region Standard Reads
	public T Read<T> (string tag)
	{
		ES2Type type = ES2TypeManager.GetES2Type (typeof(T));
		
		formatReader.ReadHeader (ES2Keys.KeysFromES2Type (type), tag);
		return formatReader.Read<T> (type);
	}

	public void Read<T> (string tag, T c) where T:Component
	{
		// The type lookup matches typeof(T) exactly, so the component's declared type decides
		// which ES2Type is used.
		ES2Type type = ES2TypeManager.GetES2Type (typeof(T));
		
		formatReader.ReadHeader (ES2Keys.KeysFromES2Type (type), tag);
		formatReader.Read<T> (type, c);
	}
	#endregion

	#region Exists Methods
	/// <summary>
	/// Scans from the start of the data for the tag named in settings.
	/// </summary>
	public bool TagExists ()
	{
		return formatReader.TagExists (settings.tag);
	}
	
	public bool TagExists (string tag)
	{
		return formatReader.TagExists (tag);
	}
	#endregion

	[EditorBrowsableAttribute (EditorBrowsableState.Never)]
	public bool DeleteTag (string tag, ES2FormatWriter formatWriter)
	{
		return formatReader.DeleteTag (tag, formatWriter);
	}

	public static ES2Reader Create (ES2Settings settings)
	{
		// A URL only logs an error and falls through to return null, as does any save location not
		// listed here.
		if (settings.filenameData.IsURL ()) {
			Debug.LogError ("Easy Save 2 Error: Please use the ES2Web class to download using a URL.");
		} else if (settings.saveLocation == ES2Settings.SaveLocation.Resources) {
			return new ES2ResourcesReader (settings);
		} else if (settings.saveLocation == ES2Settings.SaveLocation.PlayerPrefs) {
			return new ES2PlayerPrefsReader (settings);
		} else if (settings.saveLocation == ES2Settings.SaveLocation.File) {
			// Web players have no normal access to the file system, so they use PlayerPrefs.

			if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer) {
				Debug.LogError ("Easy Save 2 Error: You cannot load from file on this platform. Loading from PlayerPrefs instead.");
				return new ES2PlayerPrefsReader (settings);
			}

			// Every other platform reads the file directly.
			return new ES2FileReader (settings);
		}

		return null;
	}

	#region Closing and Disposing Methods
	public void Dispose ()
	{
		// Disposal goes through the format reader, which was built over stream.
		formatReader.Dispose ();
	}
	#endregion
}
