using System.Collections.Generic;
using System.IO;
using System.Linq;

/// <summary>
/// Reads the records that ES2BinaryWriter writes. Positions are those of the records' first bytes.
/// </summary>
public sealed class ES2BinaryReader : ES2FormatReader
{
	public BinaryReader reader;

	public ES2BinaryReader (ES2Settings settings, Stream stream)
	{
		this.settings = settings;
		reader = new BinaryReader (stream);
	}

	public override T Read<T> (ES2Type type)
	{
		return (T)type.Read (this);
	}

	public override void Read<T> (ES2Type type, T c)
	{
		type.Read (this, c);
	}

	/// <summary>
	/// Leaves the stream at the value of the tag's record.
	/// </summary>
	public override void ReadHeader (ES2Keys.Key [] keys, string tag)
	{
		if (!ScanToTag (tag))
			throw new KeyNotFoundException ("The tag '" + tag + "' does not exist.");
		byte[] stored = reader.ReadBytes (reader.ReadByte ());
		if (!stored.SequenceEqual (keys.Select (key => (byte)key)))
			throw new InvalidDataException ("The tag '" + tag + "' holds another type.");
	}

	/// <summary>
	/// Moves to the next record and reads its tag, leaving the stream after its length.
	/// </summary>
	public override bool Next ()
	{
		if (nextTagPosition >= Length)
			return false;
		reader.BaseStream.Position = nextTagPosition;
		currentTagPosition = nextTagPosition;
		currentTag = reader.ReadString ();
		int length = reader.ReadInt32 ();
		nextTagPosition = (int)reader.BaseStream.Position + length;
		return true;
	}

	/// <summary>
	/// Hands every record but the tag's to the writer. Without such a record nothing is handed on.
	/// </summary>
	public override bool DeleteTag (string tag, ES2FormatWriter writer)
	{
		if (!ScanToTag (tag))
			return false;
		Reset ();
		while (Next ()) {
			if (currentTag != tag)
				WriteCurrentTag (writer);
		}
		return true;
	}

	public override void WriteCurrentTag (ES2FormatWriter writer)
	{
		reader.BaseStream.Position = currentTagPosition;
		writer.WriteRaw (reader.ReadBytes (nextTagPosition - currentTagPosition));
	}

	public override void Dispose ()
	{
		reader.Dispose ();
	}

	public override void Reset ()
	{
		currentTagPosition = nextTagPosition = 0;
		currentTag = "";
	}

	public override int Length {
		get { return (int)reader.BaseStream.Length; }
	}
}
