/*
 * Base for format readers. Subclasses supply header reading, typed reads and tag stepping, while
 * the base class finds a tag by resetting and calling Next until the current tag matches. Create
 * always returns a binary reader.
 */
using UnityEngine;
using System.ComponentModel;

[EditorBrowsableAttribute (EditorBrowsableState.Never)]
public abstract class ES2FormatReader : System.IDisposable
{
	protected int previousTagPosition = 0;
	public int currentTagPosition = 0;
	public string currentTag = "";
	protected int nextTagPosition = 0;
	public ES2Settings settings;

	protected ES2FormatReader ()
	{
	}

	#region FormatReader Methods
	public abstract T Read<T> (ES2Type type);

	public abstract void Read<T> (ES2Type type, T c) where T:Component;

	public abstract void ReadHeader (ES2Keys.Key [] keys, string tag);

	public abstract bool Next ();

	public abstract bool DeleteTag (string tag, ES2FormatWriter writer);

	public abstract void WriteCurrentTag (ES2FormatWriter writer);

	public abstract void Dispose ();
	#endregion

	[EditorBrowsableAttribute (EditorBrowsableState.Never)]
	protected bool ScanToTag (string tag)
	{
		// An empty stream holds no tags, so the search ends before Reset is called.
		if (Length <= 0) {
			return false;
		}

		Reset ();
		// The first match ends the search with currentTag equal to the tag; a miss steps through
		// every tag.
		while (Next ()) {
			if (currentTag == tag) {
				return true;
			}
		}

		return false;
	}

	[EditorBrowsableAttribute (EditorBrowsableState.Never)]
	public bool TagExists (string tag)
	{
		return ScanToTag (tag);
	}

	public static ES2FormatReader Create (ES2Settings settings, System.IO.Stream stream)
	{
		return new ES2BinaryReader (settings, stream);
	}

	public abstract void Reset ();

	public abstract int Length { get; }
}
