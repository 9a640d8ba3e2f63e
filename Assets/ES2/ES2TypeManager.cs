/*
 * Finds the ES2Type registered for a Type, keeping the last hit in cachedType so repeated lookups
 * of one type skip the dictionary.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.ComponentModel;

[EditorBrowsableAttribute (EditorBrowsableState.Never)]
public static class ES2TypeManager
{
	public static Dictionary<Type, ES2Type> types;

	private static ES2Type cachedType = null;

	// Instantiates the init prefab and destroys it again
	static ES2TypeManager ()
	{
		GameObject init = GameObject.Instantiate (Resources.Load ("ES2Init")) as GameObject;
		GameObject.Destroy (init);
	}
	
	public static ES2Type GetES2Type (Type type)
	{
		if (cachedType != null && cachedType.type.Equals (type)) {
			return cachedType;
		}

		// A miss sets cachedType to null through the out parameter, so the next call searches the
		// dictionary again.
		if (types.TryGetValue (type, out cachedType)) {
			return cachedType;
		}
		
		return null;
	}
}
