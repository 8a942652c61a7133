using System.Collections.Generic;

public static class SortByNameExtension {
	/// <summary>
	/// Sorts the objects by name, ordinal.
	/// </summary>
	public static void SortByName(this List<UnityEngine.Object> objects) {
		objects.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
	}
}
