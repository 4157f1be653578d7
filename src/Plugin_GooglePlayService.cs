using UnityEngine;

	/**
	 * An enumeration to hold all available collection types.
	 */
	public enum GPCollectionType {
        FRIENDS,
        GLOBAL
    }

	/**
	 * An enumeration to hold all available time spans.
	 */
    public enum GPBoardTimeSpan
    {
        TODAY,
        WEEK,
        ALL_TIME
    }


	/**
	 * An achievement's type.
	 */
	public enum GPAchievementType
	{
		TYPE_STANDARD,
		TYPE_INCREMENTAL
	}

	/**
	 * An items state on Google Play.
	 */
	public enum GPAchievementState
	{
		STATE_UNLOCKED,
		STATE_REVEALED,
		STATE_HIDDEN
	}

	/**
	 * Google Play Connection State.
	 */
	public enum GPConnectionState
	{
		/// <summary>
		/// STATE_UNCONFIGURED is 0, so an unset state reads as unconfigured.
		/// </summary>
		STATE_UNCONFIGURED,
		STATE_DISCONNECTED,
		STATE_CONNECTING,
		STATE_CONNECTED
	}

	/**
	 * Gender, currently unused.
	 */
	public enum GoogleGenger
	{
		
		/// <summary>
		/// Values run downward from 2. Female is 0, the value of an unset field.
		/// </summary>
		Unknown = 2,
		Male = 1,
		Female = 0,
	
	}
