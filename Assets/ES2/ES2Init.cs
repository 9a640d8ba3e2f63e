using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sits on the ES2Init prefab in Resources. ES2TypeManager instantiates the prefab, and Awake
/// registers one ES2Type for each savable type.
/// </summary>
public class ES2Init : MonoBehaviour
{
	public void Awake ()
	{
		ES2TypeManager.types = new Dictionary<Type, ES2Type> ();
		foreach (ES2Type es2Type in new ES2Type [] { new ES2_int (), new ES2_float (), new ES2_bool (), new ES2_string (), new ES2_Vector3 (), new ES2_Transform () })
			ES2TypeManager.types [es2Type.type] = es2Type;
	}
}
