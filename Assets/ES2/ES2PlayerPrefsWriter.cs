/*
 * Stages written data in a memory stream and saves it under a PlayerPrefs key as Base64 text,
 * either replacing what the key holds or, in Append mode, adding to its decoded bytes.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System;
using System.ComponentModel;
using UnityEngine;

[EditorBrowsableAttribute (EditorBrowsableState.Never)]
public sealed class ES2PlayerPrefsWriter : ES2Writer
{
	public ES2PlayerPrefsWriter (ES2Settings settings)
	{
		stream = new MemoryStream ();
		formatWriter = new ES2BinaryWriter (settings, stream);
		this.settings = settings;
	}

	public override void Store (Stream stream)
	{
		// The stream passed in must be a MemoryStream, because the as-cast gives null for any
		// other stream.
		if (settings.fileMode == ES2Settings.ES2FileMode.Append) {
			AppendRaw ((stream as MemoryStream).ToArray ());
		} else {
			StoreRaw ((stream as MemoryStream).ToArray ());
		}
	}

	void StoreRaw (byte [] bytes)
	{
		// Base64 lets arbitrary bytes be kept inside a string preference.
		PlayerPrefs.SetString (settings.filenameData.playerPrefsPath, System.Convert.ToBase64String (bytes));
	}

	void StoreRaw (string text)
	{
		PlayerPrefs.SetString (settings.filenameData.playerPrefsPath, text);
	}

	/// <summary>
	/// The new bytes are added after the bytes that the key holds, and the whole is encoded again.
	/// Without an existing key, this is a plain store.
	/// </summary>
	void AppendRaw (byte [] bytes)
	{  
		if (PlayerPrefs.HasKey (settings.filenameData.playerPrefsPath)) {
			StoreRaw (System.Convert.FromBase64String (PlayerPrefs.GetString (settings.filenameData.playerPrefsPath)).Concat (bytes).ToArray ());
		} else {
			StoreRaw (bytes);
		}
	}

	protected override Stream CreateStorageStream ()
	{
		return new MemoryStream ();
	}

	protected override bool MayRequireOverwrite ()
	{
		// An overwrite can only be needed when a tag is named and the key already holds data.
		return settings.filenameData.HasTag () && PlayerPrefs.HasKey (settings.filenameData.playerPrefsPath);
	}
}
