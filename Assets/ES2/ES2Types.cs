/*
 * Maps each savable type to a one-byte key and to the BinaryWriter and BinaryReader calls that
 * store its value. ES2Init registers one instance of each in ES2TypeManager.types under its type
 * field. KeysFromES2Type puts the key in a record's header, and ReadHeader throws when the stored
 * key differs, so each class needs its own key. Read must take exactly the bytes Write produced,
 * in the same order.
 */
using UnityEngine;

public sealed class ES2_int : ES2Type
{
	public ES2_int ()
	{
		key = 1;
		type = typeof(int);
	}

	/// <summary>
	/// The unboxing cast needs a boxed int exactly; a boxed long or short throws
	/// InvalidCastException.
	/// </summary>
	public override void Write (object data, ES2BinaryWriter writer)
	{
		writer.writer.Write ((int)data);
	}

	public override object Read (ES2BinaryReader reader)
	{
		return reader.reader.ReadInt32 ();
	}
}

public sealed class ES2_float : ES2Type
{
	public ES2_float ()
	{
		key = 2;
		type = typeof(float);
	}

	public override void Write (object data, ES2BinaryWriter writer)
	{
		writer.writer.Write ((float)data);
	}

	public override object Read (ES2BinaryReader reader)
	{
		return reader.reader.ReadSingle ();
	}
}

public sealed class ES2_bool : ES2Type
{
	public ES2_bool ()
	{
		key = 3;
		type = typeof(bool);
	}

	public override void Write (object data, ES2BinaryWriter writer)
	{
		writer.writer.Write ((bool)data);
	}

	public override object Read (ES2BinaryReader reader)
	{
		return reader.reader.ReadBoolean ();
	}
}

public sealed class ES2_string : ES2Type
{
	public ES2_string ()
	{
		key = 4;
		type = typeof(string);
	}

	public override void Write (object data, ES2BinaryWriter writer)
	{
		writer.writer.Write ((string)data);
	}

	public override object Read (ES2BinaryReader reader)
	{
		return reader.reader.ReadString ();
	}
}

public sealed class ES2_Vector3 : ES2Type
{
	public ES2_Vector3 ()
	{
		key = 5;
		type = typeof(Vector3);
	}

	public override void Write (object data, ES2BinaryWriter writer)
	{
		Vector3 v = (Vector3)data;
		writer.writer.Write (v.x);
		writer.writer.Write (v.y);
		writer.writer.Write (v.z);
	}

	public override object Read (ES2BinaryReader reader)
	{
		// C# evaluates arguments left to right, so the three reads fill x, y and z in the order
		// Write stored them.
		return new Vector3 (reader.reader.ReadSingle (), reader.reader.ReadSingle (), reader.reader.ReadSingle ());
	}
}

/// <summary>
/// Saves a Transform's position. Loading is self-assigning only, into an existing Transform.
/// </summary>
public sealed class ES2_Transform : ES2Type
{
	public ES2_Transform ()
	{
		key = 6;
		type = typeof(Transform);
	}

	public override void Write (object data, ES2BinaryWriter writer)
	{
		// Only the position is stored, as the Vector3 type's three floats, so ES2_Vector3 must be
		// registered as well.
		ES2TypeManager.GetES2Type (typeof(Vector3)).Write (((Transform)data).position, writer);
	}

	public override void Read (ES2BinaryReader reader, Component c)
	{
		((Transform)c).position = (Vector3)ES2TypeManager.GetES2Type (typeof(Vector3)).Read (reader);
	}
}
