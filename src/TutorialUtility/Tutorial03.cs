/*
 * Scripts the third tutorial in two steps. First comes a popup, then free play until the explode
 * button is pressed. A second popup follows, and finish runs after the shadow fades.
 */
using UnityEngine;

namespace TutorialUtility
{
	public class Tutorial03 : DynamiterTutorial
	{
		public override void init(TutorialUIController uiCtrl, TutorialInput input)
		{
			base.init (uiCtrl, input);
			m_Procs = new ProcPhase[]{
				proc_phase0,
				proc_phase1
			};
		}
		void proc_phase0(float fTime, ref int CtrlFlag, TutorialIF tif)
		{
			switch (m_nPhase) {
			case 0:
				if (wait (fTime, 0.5f)) {
					set_shadow (true);
					m_UiCtrl.show_popup (STextData.text (eTextID.tutorial03_1), 100);
					ad_phase (true);
				}
				break;
			case 1:
				if (!m_UiCtrl.popup.isShow) {
					set_shadow (false);
					ad_phase (true);
				}
				break;
			case 2:
				// Free play begins only after the shadow has fully faded.
				if (m_UiCtrl.shadow.is_finished_fade) {
					ad_phase (true);
				}
				break;
			case 3:
				// Sets the low 24 bits at once each frame instead of granting single actions
				// through set_control_flag.
				CtrlFlag = 0xFFFFFF;
				if (tif.isExploBtn ()) {
					set_shadow (true);
					// Pressing the explode button also calls set_shadow(true) before moving on to
					// step 1's popup.
					ad_proc ();
				}
				break;
			default:
				SUtil.Assert (false, "Error!!");
				break;
			}
		}
		void proc_phase1(float fTime, ref int CtrlFlag, TutorialIF tif)
		{
			switch (m_nPhase) {
			case 0:
				if (wait (fTime, 0.2f)) {
					m_UiCtrl.show_popup (STextData.text (eTextID.tutorial03_2), 100);
					ad_phase (true);
				}
				break;
			case 1:
				if (wait (fTime, 0.2f)) {
					ad_phase (true);
				}
				break;
			case 2:
				if (!m_UiCtrl.popup.isShow) {
					set_shadow (false);
					ad_phase (true);
				}
				break;
			case 3:
				if (m_UiCtrl.shadow.is_finished_fade) {
					finish (ref CtrlFlag);
				}
				break;
			default:
				SUtil.Assert (false, "Error!!");
				break;
			}
		}
	}
}
