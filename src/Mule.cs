using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Carries the template, the data and the photo from one level to the next. Its object is kept
/// across level loads, so what is parented under Mule.Transform survives them.
/// </summary>
public static class Mule {
	static GameObject mule;
	static Dictionary<string, object> values = new Dictionary<string, object>();

	public static Transform Transform {
		get {
			if (mule == null) {
				mule = new GameObject("Mule");
				Object.DontDestroyOnLoad(mule);
			}
			return mule.transform;
		}
	}

	public static void Set(string key, object value) {
		values[key] = value;
	}

	public static object Get(string key, object fallback) {
		object value;
		return values.TryGetValue(key, out value) ? value : fallback;
	}
}
