using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

/// <summary>
/// Writes records of the tagged binary format: tag, length, keys, value, terminator. The length
/// counts the bytes after it, up to and including the terminator.
/// </summary>
public sealed class ES2BinaryWriter : ES2FormatWriter
{
	public BinaryWriter writer;
	long lengthPosition;

	public ES2BinaryWriter (ES2Settings settings, Stream stream)
	{
		this.settings = settings;
		writer = new BinaryWriter (stream);
	}

	public override void WriteHeader (string tag, ES2Keys.Key [] keys)
	{
		writer.Write (tag);
		lengthPosition = writer.BaseStream.Position;
		writer.Write (0);
		writer.Write ((byte)keys.Length);
		foreach (ES2Keys.Key key in keys)
			writer.Write ((byte)key);
	}

	public override void WriteTerminator ()
	{
		writer.Write ((byte)ES2Keys.Key.Terminator);
	}

	/// <summary>
	/// Goes back to the header to fill in the length, then returns to the end.
	/// </summary>
	public override void WriteLength ()
	{
		long end = writer.BaseStream.Position;
		writer.BaseStream.Position = lengthPosition;
		writer.Write ((int)(end - lengthPosition - 4));
		writer.BaseStream.Position = end;
	}

	public override void Dispose ()
	{
		writer.Dispose ();
	}

	/// <summary>
	/// The bytes written so far, encrypted with AES under a key derived from the password; the
	/// random salt and IV stand before them.
	/// </summary>
	public override byte [] GetEncryptedBytes (string password)
	{
		byte[] data = new byte [writer.BaseStream.Position];
		writer.BaseStream.Position = 0;
		writer.BaseStream.ReadExactly (data);
		byte[] salt = RandomNumberGenerator.GetBytes (16);
		using (Aes aes = Aes.Create ()) {
			aes.Key = Rfc2898DeriveBytes.Pbkdf2 (password, salt, 100000, HashAlgorithmName.SHA256, 32);
			return salt.Concat (aes.IV).Concat (aes.EncryptCbc (data, aes.IV)).ToArray ();
		}
	}

	public override void WriteRaw (byte [] bytes)
	{
		writer.Write (bytes);
	}

	#region Standard Writes
	public override void Write<T> (T data, ES2Type type)
	{
		type.Write (data, this);
	}

	public override void Write<T> (T[] data, ES2Type type)
	{
		WriteAll (data, type);
	}

	public override void Write<T> (List<T> data, ES2Type type)
	{
		WriteAll (data, type);
	}

	public override void Write<T> (Stack<T> data, ES2Type type)
	{
		WriteAll (data, type);
	}

	public override void Write<T> (Queue<T> data, ES2Type type)
	{
		WriteAll (data, type);
	}

	public override void Write<T> (HashSet<T> data, ES2Type type)
	{
		WriteAll (data, type);
	}

	/// <summary>
	/// A collection is its count, then each item in the order it enumerates.
	/// </summary>
	void WriteAll<T> (IReadOnlyCollection<T> data, ES2Type type)
	{
		writer.Write (data.Count);
		foreach (T item in data)
			type.Write (item, this);
	}
	#endregion
}
