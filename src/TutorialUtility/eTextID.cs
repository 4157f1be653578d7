/*
 * Keys for tutorial texts, grouped by tutorial and step; max follows the last key and equals 15.
 */
namespace TutorialUtility
{
	internal enum eTextID
	{
		tutorial01_1,
		tutorial01_2,
		tutorial01_3,
		tutorial01_4,
		tutorial01_5,
		tutorial02_1a,
		tutorial02_1b,
		tutorial02_2a,
		tutorial02_2b,
		tutorial02_2c,
		tutorial02_3a,
		tutorial02_3b,
		tutorial02_4,
		tutorial03_1,
		tutorial03_2,
		max
	}
}
