/// <summary>
/// The keys that a record's header stores, so that a reader knows what the record holds.
/// </summary>
public static class ES2Keys
{
	public enum Key : byte
	{
		// Closes every record. It is not 0, because the PlayerPrefs reader trims trailing zero bytes.
		Terminator = 123
	}

	/// <summary>
	/// A single value is known by the key of its ES2Type.
	/// </summary>
	public static Key [] KeysFromES2Type (ES2Type type)
	{
		return new Key [] { (Key)type.key };
	}
}
