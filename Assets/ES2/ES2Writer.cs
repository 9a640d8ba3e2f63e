using System;
using System.IO;
using System.ComponentModel;
using UnityEngine;

/// <summary>
/// Writes ES2 formatted data.
/// </summary>
public abstract class ES2Writer : IDisposable
{    
	/// <summary>
	/// The ES2 format writer instance.
	/// </summary>
	public ES2FormatWriter formatWriter = null;

	/// <summary>
	/// The underlying stream that the raw data is written to.
	/// </summary>
	public Stream stream = null;
    
    /// <summary>
    /// The ES2Writer settings instance.
    /// </summary>
    public ES2Settings settings;

    public abstract void Store(Stream stream);

    // Abstract methods for derived classes.
    protected abstract bool MayRequireOverwrite();

    // Create an instance of ES2Writer from ES2Settings
    public static ES2Writer Create(ES2Settings settings)
    {
        if (settings.filenameData.IsURL()) 
        {
            Debug.LogError("Easy Save 2 Error: Please use the ES2Web class to upload using a URL.");
        }
        else
        {
            if (settings.saveLocation == ES2Settings.SaveLocation.PlayerPrefs)         
            {
                return new ES2PlayerPrefsWriter(settings);
            }
            else if (settings.saveLocation == ES2Settings.SaveLocation.Resources)
            {
                Debug.LogError("Easy Save 2 Error: You may not save to Resources using ES2.Save. To save to Resources, create an ES2 file and place it in a Resources folder in your Unity project.");
            }
            else if (settings.saveLocation == ES2Settings.SaveLocation.File)
            {
                // Web player builds cannot write files, so they fall back to PlayerPrefs with a
                // warning.
                if (Application.platform == RuntimePlatform.OSXWebPlayer || Application.platform == RuntimePlatform.WindowsWebPlayer)
                {
                    Debug.LogWarning("Easy Save 2 Error: You cannot save to file on this platform. Saving to PlayerPrefs instead.");
                    return new ES2PlayerPrefsWriter(settings);
                }
                else            
                {
                	return new ES2FileWriter(settings);
                }
            }
        }

        // Reached only after an error was logged, for a URL, Resources or an unmatched location,
        // so callers must handle null.
        return null;
    }

    /// <summary>
    /// Write the specified value with the specified tag.
    /// </summary>
    /// <param name="param">Parameter.</param>
    /// <param name="tag">Tag.</param>
    public void Write<T>(T param, string tag)
    {
        // GetType is called on the value itself, so a null value throws here, and a derived
        // instance is saved under its runtime type, not T.
        ES2Type es2Type = ES2TypeManager.GetES2Type(param.GetType());

        // The header carries the tag and the type keys, so a reader can find the entry and pick
        // its type before reading the value.
        formatWriter.WriteHeader(tag, ES2Keys.KeysFromES2Type(es2Type));
        
        formatWriter.Write<T>(param, es2Type);
        
        // The terminator and length close the entry, so every Write call must finish them before
        // the next header starts.
        formatWriter.WriteTerminator();
        formatWriter.WriteLength();
    }

    /// <summary>
    /// Save this instance to the specified target with checks for overwriting previous instance.
    /// </summary>
    public void Save()
    {
        Save(checkForOverwrite: true);
    }

    /// <summary>
    /// Save this instance with an option to disable overwriting previous instance.
    /// </summary>
    /// <param name="checkForOverwrite">A boolean to check for and overwrite previous instance. Set to false to disable check.</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public void Save(bool checkForOverwrite)
    {
        // An existing entry under settings.tag is removed before the buffer is committed, so the
        // new data replaces it instead of sitting beside it.
        if (checkForOverwrite && MayRequireOverwrite())
        {
            Delete();
        }

        // The storage stream is disposed at the end of the block, so Store must finish with it
        // inside the using.
        using (var writableStream = CreateStorageStream())
        {
            // Speed and ReadAll stage in memory and copy it at once; LowMemory copies in chunks.
            if (settings.optimizeMode != ES2Settings.OptimizeMode.LowMemory)
            {
                WriteToStreamFast(writableStream);
            }
            else if (settings.optimizeMode == ES2Settings.OptimizeMode.LowMemory)
            {
                WriteToStreamLowMemory(writableStream);
            }
            
            Store(writableStream);
        }
    }

    /// <summary>
    /// Creates the stream that the writer will write to. This is different for each type of save (file, PlayerPrefs, etc) and is why this is virtual.
    /// </summary>
    /// <returns>The storage stream.</returns>
    [EditorBrowsable(EditorBrowsableState.Never)]
    protected virtual Stream CreateStorageStream()
    {
        return new MemoryStream();
    }

    /// <summary>
	/// Writes the MemoryStream data to the specified writable stream.
	/// </summary>
	/// <param name="writableStream">Writable stream.</param>
	[EditorBrowsable(EditorBrowsableState.Never)]
	private void WriteToStreamFast(Stream writableStream)
	{
      	// ToArray copies the whole buffer, but only the bytes before the current position are
      	// written, so anything past the write cursor is left out.
      	writableStream.Write((stream as MemoryStream).ToArray(), 0, (int)stream.Position);
	}

	/// <summary>
	/// Writes the internal stream data to the specified writable stream.
	/// </summary>
	/// <param name="writableStream">Writable stream.</param>
    [EditorBrowsable(EditorBrowsableState.Never)]
	private void WriteToStreamLowMemory(Stream writableStream)
	{
		// Rewind first, because after writing the cursor sits at the end and a read from there
		// would return nothing.
		stream.Position = 0;
		byte[] buffer = new byte[settings.bufferSize];
        int length;
		// Copies in chunks of settings.bufferSize; with a bufferSize of 4096 and 10000 bytes
		// written this takes three reads of 4096, 4096 and 1808 bytes.
		while ((length = stream.Read(buffer, 0, buffer.Length)) > 0)
        {
            writableStream.Write(buffer, 0, length);
        }
	}

	#region DISPOSAL

	/// <summary>
	/// Dispose this instance.
	/// </summary>
	public void Dispose()
	{
		formatWriter.Dispose();
	}

	#endregion

    #region DELETE

    /// <summary>
    /// Delete the specified tag.
    /// </summary>
    /// <param name="tag">Tag.</param>
    public bool Delete(string tag)
    {
        using (ES2Reader reader = ES2Reader.Create(settings))
        {
            // The reader gets the format writer so the tag is removed from the data being written.
            return reader.DeleteTag(tag, formatWriter);
        }
    }

    /// <summary>
    /// Delete with default tag.
    /// </summary>
    /// <returns>Whether the tag was deleted.</returns>
    public bool Delete()
    {
        return Delete(settings.tag);
    }

    #endregion


}
