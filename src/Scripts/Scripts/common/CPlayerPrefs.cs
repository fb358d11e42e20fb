/*
 * Writes pending PlayerPrefs out through Unity's PlayerPrefs.Save.
 */
using UnityEngine;

public class CPlayerPrefs {
	public static void Save () {
		PlayerPrefs.Save ();
	}
}
