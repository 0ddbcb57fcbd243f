/*
 * Shuffles a list in place with a Fisher–Yates pass using Unity's random generator; lists with
 * fewer than two items are left unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class ListHelper  {

	public static void Shuffle<T>(this IList<T> list)
	{
		int n = list.Count;
		while (n > 1)
		{
			n--;
			int k = UnityEngine.Random.Range(0, n+1);
			var value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}
}
