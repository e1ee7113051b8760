using UnityEngine;
using System.Collections.Generic;

public static class RandomUtilities {

	// One element picked uniformly at random; the list must not be empty.
	public static T UniformFromList<T> (IList<T> list) {
		return list[Random.Range (0, list.Count)];
	}
}
