/*
 * Base for per-type serializers: each pairs a key byte with a Type, must supply Write, and logs an
 * error instead of reading unless a subclass overrides a Read.
 */
using UnityEngine;
using System;
using System.ComponentModel;

[EditorBrowsableAttribute (EditorBrowsableState.Never)]
public abstract class ES2Type
{
	public byte key;
	public Type type;

	public abstract void Write (object data, ES2BinaryWriter writer);

	public virtual object Read (ES2BinaryReader reader)
	{
		Debug.LogError ("This Load method is not supported on Types of " + type + ". Try a self-assigning Load method instead");
		return null;
	}
	
	public virtual void Read (ES2BinaryReader reader, Component c)
	{
		Debug.LogError ("Self-Assigning Load is not supported on Types of " + type + ".");
	}
}
