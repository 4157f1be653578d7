/// <summary>
/// Tutorial01 is an alias of Base, so ids count from 0 and Max equals 3; eTutorialSound's Max is
/// also 3.
/// </summary>
public enum eTutorialID
{
	Base = 0,
	Tutorial01 = Base,
	Tutorial02,
	Tutorial03,
	Max
}

namespace TutorialUtility
{
	public enum eTutorialSound
	{
		Beep,
		Correct,
		Inaccurate,
		Max
	}
}
