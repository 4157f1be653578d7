/*
 * Scripts the second tutorial as three steps that teach camera control: rotate, then zoom in and
 * out, then pan. Each step shows a popup with a finger animation and waits for the popup to close.
 * It then shows a message, starts the matching camera tracking on TutorialIF and grants only that
 * camera control until the TutorialIF check passes its threshold. The last step shows a closing
 * popup and calls finish once the shadow fade ends.
 */
using UnityEngine;

namespace TutorialUtility
{
	public class Tutorial02 : DynamiterTutorial
	{
		public override void init(TutorialUIController uiCtrl, TutorialInput input)
		{
			base.init (uiCtrl, input);
			m_Procs = new ProcPhase[]{
				proc_phase0,
				proc_phase1,
				proc_phase2
			};
		}
		void proc_phase0(float fTime, ref int CtrlFlag, TutorialIF tif)
		{
			switch (m_nPhase) {
			case 0:
				if (wait (fTime, 0.5f)) {
					set_shadow (true);
					m_UiCtrl.show_popup (STextData.text (eTextID.tutorial02_1a), 300);
					ad_phase (true);
				}
				break;
			case 1:
				if (wait (fTime, 0.2f)) {
					// A single finger ping-pongs between x = -200 and 200 at a 45° arrow, with the
					// offset of (70, -70) applied by slide.
					m_UiCtrl.slide (new Vector2 (-200, 0), new Vector2 (200, 0), 1.0f, 45, UITweener.Style.PingPong, false);
					ad_phase (true);
				}
				break;
			case 2:
				if (!m_UiCtrl.popup.isShow) {
					m_UiCtrl.end_animation ();
					ad_phase (true);
				}
				break;
			case 3:
				if (wait (fTime, 0.2f)) {
					m_UiCtrl.show_message (STextData.text (eTextID.tutorial02_1b));
					// StartCamRotate runs here, one case ahead of the isCamRotate(90f) check in
					// case 4.
					tif.StartCamRotate ();
					set_shadow(false);
					ad_phase (true);
				}
				break;
			case 4:
				set_control_flag(ref CtrlFlag, ControlFlag.CamRotate , true);
				if (tif.isCamRotate (90f)) {
					m_UiCtrl.hide_message ();
					set_shadow(true);
					ad_phase (true);
				}
				break;
			case 5:
				if (wait (fTime, 0.2f)) {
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
				// There is no wait here, so the popup appears on the first update of this step,
				// right after step 0's 0.2-second wait.
				m_UiCtrl.show_popup (STextData.text (eTextID.tutorial02_2a), 300);
				ad_phase (true);
				break;
			case 1:
				if(wait(fTime, 0.2f)){
					// The two fingers start 100 units on either side of the centre and ping-pong
					// 190 units outward over 1 second.
					m_UiCtrl.pinch (new Vector2 (0, 0), 1);
					ad_phase (true);
				}
				break;
			case 2:
				if (!m_UiCtrl.popup.isShow) {
					m_UiCtrl.end_animation ();
					ad_phase (true);
				}
				break;
			case 3:
				if (wait (fTime, 0.2f)) {
					m_UiCtrl.show_message (STextData.text (eTextID.tutorial02_2b));
					tif.StartCamScaleUp ();
					set_shadow (false);
					ad_phase (true);
				}
				break;
			case 4:
				if (wait (fTime, 0.2f)) {
					ad_phase (true);
				}
				break;
			case 5:
				set_control_flag(ref CtrlFlag, ControlFlag.CamScale , true);
				// Zooming in is checked against 3.0 here, and zooming out in case 8 against 0.333.
				if (tif.isCamScaleUp (3.0f)) {
					m_UiCtrl.hide_message ();
					ad_phase (true);
				}
				break;
			case 6:
				if (wait (fTime, 0.2f)) {
					m_UiCtrl.show_message (STextData.text (eTextID.tutorial02_2c));
					tif.StartCamScaleDown ();
					ad_phase (true);
				}
				break;
			case 7:
				if (wait (fTime, 0.2f)) {
					ad_phase (true);
				}
				break;
			case 8:
				set_control_flag(ref CtrlFlag, ControlFlag.CamScale , true);
				if (tif.isCamScaleDown (0.333f)) {
					m_UiCtrl.hide_message ();
					set_shadow (true);
					ad_proc ();
				}
				break;
			default:
				SUtil.Assert (false, "Error!!");
				break;
			}
		}
		void proc_phase2(float fTime, ref int CtrlFlag, TutorialIF tif)
		{
			switch (m_nPhase) {
			case 0:
				if (wait (fTime, 0.2f)) {
					m_UiCtrl.show_popup (STextData.text (eTextID.tutorial02_3a), 300);
					ad_phase (true);
				}
				break;
			case 1:
				if (wait (fTime, 0.2f)) {
					// Same slide as step 0, but bTwoFinger selects finger_2 for the pan hint.
					m_UiCtrl.slide (new Vector2 (-200, 0), new Vector2 (200, 0), 1.0f, 45, UITweener.Style.PingPong, true);
					ad_phase (true);
				}
				break;
			case 2:
				if (!m_UiCtrl.popup.isShow) {
					m_UiCtrl.end_animation ();
					ad_phase (true);
				}
				break;
			case 3:
				if (wait (fTime, 0.2f)) {
					m_UiCtrl.show_message (STextData.text (eTextID.tutorial02_3b));
					tif.StartCamPan ();
					set_shadow (false);
					ad_phase (true);
				}
				break;
			case 4:
				if (wait (fTime, 0.2f)) {
					ad_phase (true);
				}
				break;
			case 5:
				set_control_flag(ref CtrlFlag, ControlFlag.CamPan , true);
				if (tif.isCamPan (7f)) {
					m_UiCtrl.hide_message ();
					set_shadow (true);
					ad_phase (true);
				}
				break;
			case 6:
				if (wait (fTime, 0.2f)) {
					m_UiCtrl.show_popup (STextData.text (eTextID.tutorial02_4), 100);
					ad_phase (true);
				}
				break;
			case 7:
				if (wait (fTime, 0.2f)) {
					ad_phase (true);
				}
				break;
			case 8:
				// Closing the final popup starts the shadow fade; case 9 calls finish only once
				// that fade is done.
				if (!m_UiCtrl.popup.isShow) {
					set_shadow (false);
					ad_phase (true);
				}
				break;
			case 9:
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
