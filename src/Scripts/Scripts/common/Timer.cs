using System;
using System.Collections;
using UnityEngine;

public class Timer {
	// Runs the task once, after the delay, on the behaviour's coroutines.
	public static void Schedule (MonoBehaviour behaviour, float delay, Action task) {
		behaviour.StartCoroutine (DoTask (delay, task));
	}
	static IEnumerator DoTask (float delay, Action task) {
		yield return new WaitForSeconds (delay);
		task ();
	}
}
