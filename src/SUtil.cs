/*
 * Assert logs an error and pauses the editor on a false condition; Log does nothing.
 */
using UnityEngine;

public static class SUtil
{
	public static void Assert(bool exp, string message = "Error!!")
	{
		if (!exp) {
			Debug.LogError (message);
			Debug.Break ();
		}
	}
	public static void Log(object message)
	{
	}
}
