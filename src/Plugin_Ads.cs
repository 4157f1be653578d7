/*
 * Declares an empty internal class and the banner size codes, numbered from 1.
 */
using UnityEngine;

internal class ad
{
	public ad()
	{
	}
}

public enum GADBannerSize {
   BANNER = 1,
   SMART_BANNER = 2,
   FULL_BANNER = 3,
   LEADERBOARD = 4,
   MEDIUM_RECTANGLE = 5
}
