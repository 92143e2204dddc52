using System.Collections.Generic;
using UnityEngine;

public static class ListExtensions {

	/// <summary>
	/// Adds only what the list does not hold yet, so no item is listed twice.
	/// </summary>
	public static void SafeAdd<T>(this List<T> list, T item) {
		if (!list.Contains(item))
			list.Add(item);
	}

	/// <summary>
	/// Removes the item when the list holds it; otherwise nothing happens.
	/// </summary>
	public static void SafeRemove<T>(this List<T> list, T item) {
		if (list.Contains(item))
			list.Remove(item);
	}

	public static bool IsEmpty<T>(this List<T> list) {
		return list.Count == 0;
	}

	public static void Swap<T>(this List<T> list, int indexA, int indexB) {
		T temp = list[indexA];
		list[indexA] = list[indexB];
		list[indexB] = temp;
	}

	/// <summary>
	/// Fisher-Yates shuffle in place, drawn from Unity's Random.
	/// </summary>
	public static void Shuffle<T>(this List<T> list) {
		for (int i = list.Count - 1; i > 0; i--) {
			list.Swap(i, Random.Range(0, i + 1));
		}
	}
}
