/*
 * Identifies each tutorial resource; Max equals the number of entries, 8.
 */
namespace TutorialUtility
{
	public enum eResourceID
	{
		Shadow,
		Finger_R,
		Finger_L,
		Finger_2,
		Mask_00,
		Mask_01,
		Message,
		Popup,
		
		Max,
	}
}
