/*
 * Declares what every format writer must supply: tag headers, terminators and lengths, raw bytes,
 * encrypted bytes made from a password, and values or whole arrays, lists, stacks, queues and hash
 * sets, each written with an ES2Type.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;

[EditorBrowsableAttribute (EditorBrowsableState.Never)]
public abstract class ES2FormatWriter : System.IDisposable
{
	public ES2Settings settings;

	protected ES2FormatWriter ()
	{
	}

	public abstract void WriteHeader (string tag, ES2Keys.Key [] keys);

	public abstract void WriteTerminator ();

	public abstract void WriteLength ();

	public abstract void Dispose ();

	public abstract byte [] GetEncryptedBytes (string password);

	public abstract void WriteRaw (byte [] bytes);

	#region Standard Writes
	public abstract void Write<T> (T data, ES2Type type);

	public abstract void Write<T> (T[] data, ES2Type type);

	public abstract void Write<T> (List<T> data, ES2Type type);

	public abstract void Write<T> (Stack<T> data, ES2Type type);

	public abstract void Write<T> (Queue<T> data, ES2Type type);

	public abstract void Write<T> (HashSet<T> data, ES2Type type);

	#endregion
}
