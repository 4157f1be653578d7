/*
 * Scripts the first tutorial as four step handlers stored in m_Procs, each a switch on m_nPhase.
 * The player picks up a dynamite, drags it onto a target mask, catches it and moves it to a second
 * target, then presses the explode button. Cases grant their allowed actions through
 * set_control_flag on every call while active. Each case waits on a timer, a closing popup, a
 * hover or a TutorialIF check before it moves on.
 */
using UnityEngine;

namespace TutorialUtility
{
	public class Tutorial01 : DynamiterTutorial
	{
		public override void init(TutorialUIController uiCtrl, TutorialInput input)
		{
			base.init (uiCtrl, input);
			m_Procs = new ProcPhase[]{
				proc_phase0,
				proc_phase1,
				proc_phase2,
				proc_phase3
			};
		}
		void proc_phase0(float fTime, ref int CtrlFlag, TutorialIF tif)
		{
			switch (m_nPhase) {
			case 0:
				if (wait (fTime, 0.5f)) {
					set_shadow (true);
					m_UiCtrl.show_popup (STextData.text (eTextID.tutorial01_1), 100);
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
					ad_proc ();
				}
				break;
			default :
				SUtil.Assert (false, "Error!!");
				break;
			}
		}
		void proc_phase1(float fTime, ref int CtrlFlag, TutorialIF tif)
		{
			switch (m_nPhase) {
			case 0:
				if (wait (fTime, 0.2f)) {
					m_UiCtrl.show_message(STextData.text(eTextID.tutorial01_2));
					ad_phase(true);
				}
				break;
			case 1:
				if (wait(fTime, 0.2f)) {
					// Highlights (0, -500) with mask 0 and the right finger; the drag hint below
					// starts from the same point.
					m_UiCtrl.focus(0, -500);
					ad_phase(true);
				}
				break;
			case 2:
				// Pickup and drag are both granted until a dynamite is picked up; the later cases
				// grant only drag.
				set_control_flag(ref CtrlFlag, ControlFlag.DynamPickup , true);
				set_control_flag(ref CtrlFlag, ControlFlag.DynamDrag , true);
				if (tif.isPickupDynamite ()) {
					m_UiCtrl.hide_message ();
					m_UiCtrl.finger_r.end ();
					ad_phase (true);
				}
				break;
			case 3:
				set_control_flag(ref CtrlFlag, ControlFlag.DynamDrag , true);
				if (wait (fTime, 0.2f)) {
					m_UiCtrl.show_message(STextData.text(eTextID.tutorial01_3));
					// Mask 0 marks the pickup point and mask 1 the drop target at (0, 78); the
					// finger slides between them over 1.3 seconds.
					m_UiCtrl.drag_and_dorp (new Vector2 (0, -500), new Vector2 (0, 78), 1.3f, 0.6f, 0.3f);
					ad_phase(true);
				}
				break;
			case 4:
			set_control_flag(ref CtrlFlag, ControlFlag.DynamDrag , true);
				if(wait(fTime, 0.2f)){
					ad_phase (true);
				}
				break;
			case 5:
			set_control_flag(ref CtrlFlag, ControlFlag.DynamDrag , true);
				// Releasing before reaching mask 1 clears the hint and returns to case 0, which
				// shows the message and the focus again.
				if (!m_input.is_touch) {
					m_UiCtrl.hide_message();
					m_UiCtrl.finger_r.end();
					m_UiCtrl.mask[1].set_active (false);
					set_phase (0);
				}else if (m_UiCtrl.is_hover_on_mask (1)) {
					set_control_flag(ref CtrlFlag, ControlFlag.DynamSet , true);
					ad_phase (true);
				}
				break;
			case 6:
			set_control_flag(ref CtrlFlag, ControlFlag.DynamDrag , true);
			set_control_flag(ref CtrlFlag, ControlFlag.DynamSet , true);
				// Leaving the target while touching calls ad_phase(false); releasing on it hides
				// both masks and completes the drop.
				if (!m_UiCtrl.is_hover_on_mask (1)) {
					ad_phase (false);
				} else if (!m_input.is_touch) {
					m_UiCtrl.hide_message();
					m_UiCtrl.finger_r.end();
					m_UiCtrl.mask[0].set_active (false);
					m_UiCtrl.mask[1].set_active (false);
					ad_phase(true);
				}
				break;
			case 7:
				if(wait(fTime, 0.2f)){
					m_UiCtrl.show_message (STextData.text (eTextID.tutorial01_4));
					ad_proc();
				}
				break;
			default :
				SUtil.Assert (false, "Error!!");
				break;
			}
		}
		void proc_phase2(float fTime, ref int CtrlFlag, TutorialIF tif)
		{
			switch (m_nPhase) {
			case 0:
				if (wait (fTime, 0.2f)) {
					// Mask 1 now sits at (0, -60), the second target, and the finger slides from
					// the first drop point over 1 second.
					m_UiCtrl.drag_and_dorp (new Vector2 (0, 78), new Vector2 (0, -60), 1, 0.3f, 0.3f);
					ad_phase (true);
				}
				break;
			case 1:
				set_control_flag(ref CtrlFlag, ControlFlag.DynamCatch , true);
				set_control_flag(ref CtrlFlag, ControlFlag.DynamDrag , true);
				if (tif.isCatchDynamite ()) {
					ad_phase (true);
				}
				break;
			case 2:
				set_control_flag(ref CtrlFlag, ControlFlag.DynamDrag , true);
				if (m_UiCtrl.is_hover_on_mask (1)) {
					ad_phase (true);
				}else if (!m_input.is_touch) {
					// Letting go off the target returns to case 1, so the player must catch the
					// dynamite again.
					set_phase (1);
				}
				break;
			case 3:
				set_control_flag(ref CtrlFlag, ControlFlag.DynamDrag , true);
				set_control_flag(ref CtrlFlag, ControlFlag.DynamSet , true);
				if (!m_UiCtrl.is_hover_on_mask (1)) {
					ad_phase (false);
				} else if (!m_input.is_touch) {
					m_UiCtrl.hide_message();
					m_UiCtrl.finger_r.end();
					m_UiCtrl.mask[0].set_active (false);
					m_UiCtrl.mask[1].set_active (false);
					ad_phase(true);
				}
				break;
			case 4:
				if (wait (fTime, 0.2f)) {
					m_UiCtrl.show_message (STextData.text (eTextID.tutorial01_5));
					ad_proc ();
				}
				break;
			default :
				SUtil.Assert (false, "Error!!");
				break;
			}
		}
		void proc_phase3(float fTime, ref int CtrlFlag, TutorialIF tif)
		{
			switch (m_nPhase) {
			case 0:
				if (wait (fTime, 0.2f)) {
					// Focuses (-310, -500) at mask scale 0.6; the next case then grants only the
					// explode button.
					m_UiCtrl.focus(-310, -500, 0.6f);
					ad_phase (true);
				}
				break;
			case 1:
				set_control_flag(ref CtrlFlag, ControlFlag.ButtonExplo , true);
				if (tif.isExploBtn ()) {
					m_UiCtrl.hide_message ();
					m_UiCtrl.end_animation ();
					set_shadow (false);
					ad_phase (true);
				}
				break;
			case 2:
				// finish is called only after the fade started by set_shadow(false) has completed.
				if (m_UiCtrl.shadow.is_finished_fade) {
					finish (ref CtrlFlag);
				}
				break;
			default :
				SUtil.Assert (false, "Error!!");
				break;
			}
		}
	}
}
